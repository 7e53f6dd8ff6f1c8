-- BASE_SYSCONFIG rows that point the jobs at this machine's stand-ins (start.sh loads it; loading it twice gives the
-- same rows). Production: the customer's own values.
DELETE FROM base_sysconfig WHERE sysconfig_name IN ('ShopInterfaceUrl', 'QCTBindMeetingUrl', 'PurchaseCustomerId',
  'PurchaseInterfaceKey', 'ShopInterfaceToken', 'WebServiceExceptionMailbox', 'Purchase_Platform_Name');
INSERT INTO base_sysconfig (sysconfig_name, sysconfig_value) VALUES
  ('ShopInterfaceUrl', 'http://127.0.0.1:8080/stubs/'),
  ('QCTBindMeetingUrl', 'http://127.0.0.1:8080/stubs/QuanShi'),
  ('PurchaseCustomerId', '10001'),
  ('PurchaseInterfaceKey', 'EPS-PURCHASE-KEY'),
  ('ShopInterfaceToken', 'ZENDENIX-MALL-TOKEN'),
  ('WebServiceExceptionMailbox', 'eps-admin@127.0.0.1'),
  ('Purchase_Platform_Name', 'EPS');
