-- 替身：Oracle 路径的 SQL 用到而 MariaDB（sql_mode=ORACLE）没有的 Oracle 内置对象：代码所用格式的 TO_DATE、
-- WMSYS.WM_CONCAT、USER_TABLES 字典视图，以及 MariaDB 执行不了其 Oracle DDL（NVARCHAR2、COMMENT ON）的
-- 年表 BUZ_SERVICE_SYNC_RECORD_<yyyy>。由 db/mariadb.sh 在 db/schema.sql 之后用 mariadb 客户端载入每个库

-- TO_DATE(s, mask)：格式 YYYY MM DD HH24 MI SS（不分大小写）；同 Oracle，'/' 与 '-' 都可作分隔，输入短则其余为零，
-- '' 为 NULL
DELIMITER //
CREATE OR REPLACE FUNCTION to_date(s VARCHAR2, f VARCHAR2) RETURN DATE AS
BEGIN
  IF s IS NULL OR TRIM(s) = '' THEN
    RETURN NULL;
  END IF;
  RETURN STR_TO_DATE(REPLACE(TRIM(s), '/', '-'), REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(
    REPLACE(UPPER(f), '/', '-'), 'YYYY', '%Y'), 'MM', '%m'), 'DD', '%d'), 'HH24', '%H'), 'MI', '%i'), 'SS', '%s'));
END //

-- USER_TABLES：当前库的表，表名大写，同 Oracle 字典
CREATE OR REPLACE VIEW user_tables AS
  SELECT UPPER(table_name) AS table_name FROM information_schema.tables
  WHERE table_schema = DATABASE() AND table_type = 'BASE TABLE' //

-- 按 ServiceSyncRecordDao 的建法预建去年至十年后的 BUZ_SERVICE_SYNC_RECORD_<yyyy> 和 SQ_SERVICE_SYNC_RECORD_<yyyy>：
-- 其 USER_TABLES 检查查到表即跳过 DDL
CREATE OR REPLACE PROCEDURE make_sync_record_tables AS
BEGIN
  FOR y IN YEAR(SYSDATE) - 1 .. YEAR(SYSDATE) + 10 LOOP
    EXECUTE IMMEDIATE 'CREATE TABLE IF NOT EXISTS buz_service_sync_record_' || y || ' (service_sync_record_id INTEGER NOT NULL'
      || ', method_name VARCHAR(200), invoke_side VARCHAR(200), reply_side VARCHAR(200), excute_result VARCHAR(100)'
      || ', log_file_path VARCHAR(200), create_date DATE, result_desc VARCHAR(2000)'
      || ', CONSTRAINT pk_service_sync_record_' || y || ' PRIMARY KEY (service_sync_record_id))';
    EXECUTE IMMEDIATE 'CREATE SEQUENCE IF NOT EXISTS sq_service_sync_record_' || y || ' START WITH 1';
  END LOOP;
END //
DELIMITER ;
CALL make_sync_record_tables();
DROP PROCEDURE make_sync_record_tables;

-- WMSYS.WM_CONCAT(x)：组内非 NULL 值以 ',' 连接
CREATE DATABASE IF NOT EXISTS wmsys;
DELIMITER //
CREATE OR REPLACE AGGREGATE FUNCTION wmsys.wm_concat(x VARCHAR2) RETURN CLOB AS
  r CLOB;
BEGIN
  LOOP
    FETCH GROUP NEXT ROW;
    IF x IS NOT NULL THEN
      IF r IS NULL THEN
        r := x;
      ELSE
        r := r || ',' || x;
      END IF;
    END IF;
  END LOOP;
EXCEPTION
  WHEN NO_DATA_FOUND THEN
    RETURN r;
END //
DELIMITER ;
