/*
 * Sends a pricing award to an ERP SOAP gateway and reports the outcome. SyncAwardPriceForERP turns
 * the DTO's master fields and its two detail lists into escaped Record elements and wraps them in
 * a hand-built envelope. It then opens a fresh client through OpenService, calls CreateApmi255 and
 * parses the reply. OpenService sets the client field and CloseService releases it, so two
 * overlapping calls on one instance would share and replace that field.
 */
using Eps.Interface.Domain.SapDTO;
using Eps.WebService.ERPService_RALTARO;
using System;
using System.Configuration;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Eps.WebService.ErpService
{
    public class ErpService : IErpService
    {
        /// <summary>
        /// Read once when the type is first used; a missing setting becomes an empty string, not
        /// null.
        /// </summary>
        public static string ERPWebServiceUrl = ConfigurationManager.AppSettings["ERPWebServiceUrl"] ?? "";
        public static string erpIP = ConfigurationManager.AppSettings["erpIP"] ?? "";

        private TIPTOPServiceGateWaySoapClient erpService;

        private void OpenService()
        {
            // Each call builds a new client with message and buffer limits at int.MaxValue.
            // MaxBufferSize and MaxReceivedMessageSize stay equal, as buffered transfer requires.
            // The send timeout is 50 minutes; open and close are 10.
            erpService = new TIPTOPServiceGateWaySoapClient(new System.ServiceModel.BasicHttpBinding(), new EndpointAddress(ERPWebServiceUrl));
            ((System.ServiceModel.BasicHttpBinding)this.erpService.Endpoint.Binding).MaxReceivedMessageSize = int.MaxValue;
            ((System.ServiceModel.BasicHttpBinding)this.erpService.Endpoint.Binding).MaxBufferPoolSize = int.MaxValue;
            ((System.ServiceModel.BasicHttpBinding)this.erpService.Endpoint.Binding).MaxBufferSize = int.MaxValue;
            ((System.ServiceModel.BasicHttpBinding)this.erpService.Endpoint.Binding).CloseTimeout = TimeSpan.Parse("00:10:00");
            ((System.ServiceModel.BasicHttpBinding)this.erpService.Endpoint.Binding).SendTimeout = TimeSpan.Parse("00:50:00");
            ((System.ServiceModel.BasicHttpBinding)this.erpService.Endpoint.Binding).OpenTimeout = TimeSpan.Parse("00:10:00");
        }

        public void CloseService()
        {
            // Close on a faulted channel throws, so a faulted client is aborted instead;
            // erpService is null until OpenService has run.
            if (erpService.State == CommunicationState.Faulted)
                erpService.Abort();
            else
                erpService.Close();
        }

        /// <summary>
        /// Makes text fit inside a double-quoted XML attribute by replacing &lt;, &gt;, &amp;,
        /// quote and apostrophe with entities, so a"b is written as a&amp;quot;b.
        /// </summary>
        private static string XmlAttr(object value)
        {
            string text = Convert.ToString(value);
            return text == null ? "" : SecurityElement.Escape(text);
        }

        /// <summary>
        /// 定价结果写ERP接口
        /// </summary>
        /// <returns></returns>
        public string SyncAwardPriceForERP(ErpAwardPriceDTO awardPriceDTO,out string fCode)
        {
            // Ends as "0" on success, "[code]description" on a non-zero status, or an exception
            // message; fCode stays empty unless the status is 0.
            string retVal = "";
            fCode = "";
            StringBuilder soapEnvelopeXml = new StringBuilder();

            // 主档
            StringBuilder primaryDt = new StringBuilder();
            primaryDt.Append("<Record>");//主表开始
            primaryDt.Append("<Field name = \"pmi09\" value=\"" + XmlAttr(awardPriceDTO.pmi09) + "\" />");
            primaryDt.Append("<Field name = \"pmi03\" value = \"" + XmlAttr(awardPriceDTO.pmi03) + "\" />");

            primaryDt.Append("<Field name = \"pmi08\" value = \"" + XmlAttr(awardPriceDTO.pmi08) + "\" />");
            primaryDt.Append("<Field name = \"pmi04\" value = \"" + XmlAttr(awardPriceDTO.pmi04) + "\" />");

            primaryDt.Append("<Field name = \"pmi05\" value = \"" + XmlAttr(awardPriceDTO.pmi05) + "\" />");
            primaryDt.Append("<Field name = \"one\" value = \"" + XmlAttr(awardPriceDTO.one) + "\" />");

            primaryDt.Append("<Field name = \"pmiplant\" value = \"" + XmlAttr(awardPriceDTO.pmiplant) + "\" />");
            primaryDt.Append("<Field name = \"ta_pmi001\" value = \"" + XmlAttr(awardPriceDTO.ta_pmi001) + "\" />");
            primaryDt.Append("</Record>");

            // 详细
            StringBuilder detailDt = new StringBuilder();
            // A null list throws here, before the try, so that exception reaches the caller
            // instead of being returned as text.
            foreach (ErpAwardPriceDetailDTO tmp in awardPriceDTO.ErpAwardPriceDetail)
            {
                detailDt.Append("<Record>");
                detailDt.Append("<Field name=\"pmj03\" value=\"" + XmlAttr(tmp.pmj03) + "\" />");
                detailDt.Append("<Field name =\"ta_pmj003\" value = \"" + XmlAttr(tmp.ta_pmj003) + "\" />");
                detailDt.Append("<Field name =\"pmj05\" value = \"" + XmlAttr(tmp.pmj05) + "\" />");
                detailDt.Append(string.Format("<Field name =\"pmj07\" value = \"{0}\" />", XmlAttr(tmp.pmj07)));
                detailDt.Append(string.Format("<Field name =\"pmj07t\" value = \"{0}\" />", XmlAttr(tmp.pmj07t)));
                detailDt.Append("</Record>");
            }

            // 分配详细
            StringBuilder distDt = new StringBuilder();
            foreach (ErpAwardPriceDetail2DTO tmp in awardPriceDTO.ErpAwardPriceDetail2)
            {
                distDt.Append("<Record>");
                distDt.Append("<Field name=\"pmj03a\" value=\"" + XmlAttr(tmp.pmi03a) + "\" />");
                distDt.Append(string.Format("<Field name =\"pmr03\" value = \"{0}\" />", XmlAttr(tmp.pmr03)));
                distDt.Append(string.Format("<Field name =\"pmr04\" value = \"{0}\" />", XmlAttr(tmp.Pmr04)));

                distDt.Append(string.Format("<Field name =\"pmj05\" value = \"{0}\" />", XmlAttr(tmp.pmj05)));
                distDt.Append(string.Format("<Field name =\"pmj05t\" value = \"{0}\" />", XmlAttr(tmp.pmj05t)));
                distDt.Append("</Record>");
            }

            // 拼接参数
            soapEnvelopeXml.Append(@"<soapenv:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:tip=""http://www.dsc.com.tw/tiptop/TIPTOPServiceGateWay""><soapenv:Header/><soapenv:Body><tip:CreateApmi255 soapenv:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/""><request xsi:type=""xsd:string""><Request><Access><Authentication user=""tiptop"" password=""YOUR_PASSWORD"" /><Connection application=""APP"" source=""" + XmlAttr(erpIP) + @""" /><Organization name=""" + XmlAttr(awardPriceDTO.pmiplant) + @""" /><Locale language=""zh_cn"" /></Access><RequestContent><Parameter/><Document><RecordSet id=""1"">");
            // The master record and the two Detail sets go into one RecordSet, in the order they
            // were built.
            soapEnvelopeXml.Append(@"<Master name=""pmi_file"">");
            soapEnvelopeXml.Append(primaryDt);
            soapEnvelopeXml.Append(@"</Master>");
            soapEnvelopeXml.Append(@"<Detail name=""pmj_file"">");
            soapEnvelopeXml.Append(detailDt);
            soapEnvelopeXml.Append(@"</Detail>");
            soapEnvelopeXml.Append(@"<Detail name =""pmr_file"">");
            soapEnvelopeXml.Append(distDt);
            soapEnvelopeXml.Append(@"</Detail>");
            soapEnvelopeXml.Append(@"</RecordSet></Document></RequestContent></Request></request></tip:CreateApmi255></soapenv:Body></soapenv:Envelope>");
            string reqxml = soapEnvelopeXml.ToString();

            // Opened only after the envelope is complete, so a failure while building it leaves no
            // client open.
            OpenService();

            // The request is logged with any password attribute value masked; the reply is logged
            // as received.
            try
            {
                //记录请求参数
                TxtHelper.WriteTxt("定价结果写ERP", "参数=" + Regex.Replace(reqxml, "password=\"[^\"]*\"", "password=\"***\""));
                string outXml = erpService.CreateApmi255(reqxml);

                //记录返回参数
                TxtHelper.WriteTxt("定价结果写ERP", "返回值=" + outXml);

                XmlDocument xmlT = new XmlDocument();
                xmlT.LoadXml(outXml);
                // The first Status element anywhere in the reply carries the code; if none exists,
                // the null dereference is caught below and its message returned.
                XmlNode noderestag = xmlT.SelectSingleNode("//Status");
                retVal = noderestag.Attributes["code"].Value;
                if (retVal == "0")
                {
                    //返回单据号
                    XmlNode noderestag2 = xmlT.SelectSingleNode("//Field");
                    // The document number is the value attribute of the first Field element in the
                    // reply.
                    fCode = noderestag2.Attributes["value"].Value;
                }
                else
                {
                    // Example: code 12 with description "bad" gives "[12]bad".
                    retVal = "[" + retVal + "]" + noderestag.Attributes["description"].Value;
                }
                return retVal;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {
                // Runs on every path, including caught exceptions, so each opened client is closed
                // or aborted.
                this.CloseService();
            }

        }
    }
}
