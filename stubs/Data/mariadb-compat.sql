-- Stands in for the Oracle built-ins the Oracle-path SQL uses and MariaDB (sql_mode=ORACLE) lacks: TO_DATE with the
-- format masks of the code, WMSYS.WM_CONCAT, the USER_TABLES dictionary view, and the yearly
-- BUZ_SERVICE_SYNC_RECORD_<yyyy> tables whose Oracle DDL (NVARCHAR2, COMMENT ON) MariaDB cannot run.
-- Loaded by db/mariadb.sh with the mariadb client into each database, after db/schema.sql.

-- TO_DATE(s, mask): masks YYYY MM DD HH24 MI SS (any case); like Oracle, '/' and '-' both separate, a short input
-- leaves the rest zero and '' is NULL.
DELIMITER //
CREATE OR REPLACE FUNCTION to_date(s VARCHAR2, f VARCHAR2) RETURN DATE AS
BEGIN
  IF s IS NULL OR TRIM(s) = '' THEN
    RETURN NULL;
  END IF;
  RETURN STR_TO_DATE(REPLACE(TRIM(s), '/', '-'), REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(
    REPLACE(UPPER(f), '/', '-'), 'YYYY', '%Y'), 'MM', '%m'), 'DD', '%d'), 'HH24', '%H'), 'MI', '%i'), 'SS', '%s'));
END //

-- USER_TABLES: the tables of the current database, names in upper case as Oracle's dictionary has them.
CREATE OR REPLACE VIEW user_tables AS
  SELECT UPPER(table_name) AS table_name FROM information_schema.tables
  WHERE table_schema = DATABASE() AND table_type = 'BASE TABLE' //

-- BUZ_SERVICE_SYNC_RECORD_<yyyy> and SQ_SERVICE_SYNC_RECORD_<yyyy> as ServiceSyncRecordDao makes them, for last year
-- to ten years ahead: its USER_TABLES check then finds the table and skips the DDL.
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

-- WMSYS.WM_CONCAT(x): the non-NULL values of the group joined by ','.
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
