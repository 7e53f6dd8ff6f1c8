-- 让各任务指向本机替身的 BASE_SYSCONFIG 行（由 start.sh 载入；载入两次结果相同）。
-- 生产环境：客户自己的取值。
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
