-- 替身：EPS、统计与 AZT 签章数据库的表结构（生产环境为 Oracle 或 SQL Server）。
-- 只含代码读写的表、列和序列（取自项目笔记的表清单，并已对照代码）；不含数据：数据由调用方写入。
-- 只用 MariaDB 与 PostgreSQL 都接受的普通 DDL 类型。
-- 类型：ID、状态/类型代码和整数计数用 INTEGER；金额、数量和比率用 DOUBLE PRECISION（Oracle NUMBER 取回时不带
-- 尾随零，与 double 相同）；日期用 DATE（sql_mode=ORACLE 下保留时间）；文本用 VARCHAR/TEXT。组织 ID 的逗号列表
-- （部分项目的 ORGANIZATION_ID、ORGANIZATION_SCOPE）用 VARCHAR。
-- 调度任务的两张表（BASE_SCHEMA_TASK、BASE_SCHEMA_TASK_PROCESS）同 Oracle 一样以其 ID 为主键，按 ID 更新/删除时只锁该行。
-- db/mariadb.sh 把整个文件载入 eps、epsstat 和 azt 每个库（无害，且使用非常用连接的调用也能工作）；
-- 各段注明每张表在生产环境中所在的库。

-- ==== EPS 数据库（EPSConnString；替身库 eps） ====

CREATE TABLE base_area (
  area_id INTEGER, area_name VARCHAR(200)
);
CREATE TABLE base_currency (
  currency_id INTEGER, currency_name VARCHAR(200), unit_name VARCHAR(200)
);
CREATE TABLE base_document (
  document_group_id VARCHAR(64), document_guid VARCHAR(100), document_name VARCHAR(200),
  document_path VARCHAR(200)
);
CREATE TABLE base_employee (
  employee_id INTEGER, employee_email VARCHAR(200), employee_fax VARCHAR(100), employee_gender VARCHAR(100),
  employee_mobile VARCHAR(100), employee_name VARCHAR(200), employee_post VARCHAR(200),
  employee_telephone VARCHAR(100), employee_type INTEGER, is_primary INTEGER
);
CREATE TABLE base_expert (
  employee_id INTEGER, expert_major VARCHAR(200), expert_post VARCHAR(200)
);
CREATE TABLE base_m_i_instance_history (
  m_i_instance_history_id INTEGER
);
CREATE TABLE base_material_category (
  material_category_id INTEGER, material_category_code VARCHAR(100), material_category_name VARCHAR(200),
  parent_id INTEGER, sys_code VARCHAR(100)
);
CREATE TABLE base_metting_room (
  metting_room_id INTEGER, user_email VARCHAR(200)
);
CREATE TABLE base_module_interf_mibatchcode (
  mibatch_mobile VARCHAR(100), mibatch_name VARCHAR(200), mibatch_sign VARCHAR(100)
);
CREATE TABLE base_organization (
  organization_id INTEGER, display_order INTEGER, organization_name VARCHAR(200),
  organization_sname VARCHAR(200)
);
CREATE TABLE base_project_role (
  project_role_id INTEGER, project_role_name VARCHAR(200), project_role_type INTEGER
);
CREATE TABLE base_r_business_role (
  business_role_id INTEGER, organization_id INTEGER, supplier_id INTEGER
);
CREATE TABLE base_r_user_business_role (
  business_role_id INTEGER, user_id INTEGER
);
CREATE TABLE base_schema_task (
  schema_task_id INTEGER PRIMARY KEY, task_name VARCHAR(200), task_desc TEXT, task_spring_id VARCHAR(200),
  task_method_name VARCHAR(200), task_wish_time DATE, task_last_time DATE, recycle_type INTEGER,
  task_type INTEGER, source_id INTEGER, invoke_type INTEGER, recycle INTEGER, run_status INTEGER,
  run_result INTEGER, run_error_remark TEXT, display_order INTEGER, active_status INTEGER, create_by INTEGER,
  create_business_role INTEGER, create_date DATE, update_by INTEGER, update_business_role INTEGER,
  update_date DATE
);
CREATE TABLE base_schema_task_history (
  schema_task_history_id INTEGER, schema_task_processid_id INTEGER, schema_task_id INTEGER,
  task_name VARCHAR(200), task_desc TEXT, task_spring_id VARCHAR(200), task_type INTEGER, source_id INTEGER,
  invoke_type INTEGER, task_method_name VARCHAR(200), task_wish_time DATE, task_last_time DATE,
  recycle_type INTEGER, recycle INTEGER, run_status INTEGER, run_result INTEGER, run_error_remark TEXT,
  display_order INTEGER, active_status INTEGER, create_by INTEGER, create_business_role INTEGER,
  create_date DATE, update_by INTEGER, update_business_role INTEGER, update_date DATE
);
CREATE TABLE base_schema_task_process (
  schema_task_processid_id INTEGER PRIMARY KEY, schema_task_id INTEGER, task_name VARCHAR(200), task_desc TEXT,
  invoke_type INTEGER, task_spring_id VARCHAR(200), task_method_name VARCHAR(200), task_type INTEGER,
  source_id INTEGER, task_wish_time DATE, task_last_time DATE, recycle_type INTEGER, recycle INTEGER,
  run_status INTEGER, run_result INTEGER, run_error_remark TEXT, display_order INTEGER, active_status INTEGER,
  create_by INTEGER, create_business_role INTEGER, create_date DATE, update_by INTEGER,
  update_business_role INTEGER, update_date DATE
);
CREATE TABLE base_sup_status_manage_detail (
  sup_status_manage_detail_id INTEGER, freeze_end_date DATE, freeze_start_date DATE, manage_desc TEXT,
  origin_status INTEGER, supplier_id INTEGER, supplier_status_manage_id INTEGER, target_status INTEGER
);
CREATE TABLE base_sup_sup_rela_apply_deal (
  sup_sup_rela_apply_deal_id INTEGER, create_business_role INTEGER, create_by INTEGER, deal_code VARCHAR(100),
  deal_name VARCHAR(200), dispose_date DATE, dispose_desc TEXT, supplier_id INTEGER
);
CREATE TABLE base_sup_sup_rela_apply_detail (
  create_date DATE, dispose_desc TEXT, dispose_result INTEGER, material_category_id INTEGER,
  organization_id INTEGER, sup_sup_rela_apply_deal_id INTEGER, supply_material VARCHAR(100),
  supply_relation_rate DOUBLE PRECISION
);
CREATE TABLE base_supplier (
  supplier_id INTEGER, begin_work_year INTEGER, business_content TEXT, business_scope TEXT,
  contacter_mobile VARCHAR(100), contacter_telephone VARCHAR(100), create_date DATE,
  default_currency INTEGER, document_type VARCHAR(100), domestic INTEGER, employees_number INTEGER,
  established_time DATE, fixed_assets DOUBLE PRECISION, fixed_assets_unit VARCHAR(200),
  incorporation_place VARCHAR(200), integrate_business_license_id VARCHAR(64),
  is_integrate_business_license INTEGER, legal_person VARCHAR(100), legal_person_idnumber VARCHAR(100),
  office_address VARCHAR(200), office_address_zip VARCHAR(200), organization_code VARCHAR(100),
  passport_number VARCHAR(100), primary_contacter VARCHAR(100), reg_city_id VARCHAR(64),
  reg_country_id VARCHAR(64), reg_county_id VARCHAR(64), reg_province_id VARCHAR(64),
  registered_capital DOUBLE PRECISION, registered_capital_unit VARCHAR(200), supplier_bank VARCHAR(200),
  supplier_bank_account VARCHAR(200), supplier_business_license VARCHAR(100), supplier_code VARCHAR(100),
  supplier_desc TEXT, supplier_ename VARCHAR(200), supplier_fax VARCHAR(100), supplier_name VARCHAR(200),
  supplier_sname VARCHAR(200), supplier_status INTEGER, supplier_taxid VARCHAR(100),
  supplier_telephone VARCHAR(100), supplier_type INTEGER, supplier_website VARCHAR(200),
  taxpayer_qualification INTEGER
);
CREATE TABLE base_supplier_status_manage (
  supplier_status_manage_id INTEGER, create_by INTEGER, initiator_organization INTEGER, manage_code VARCHAR(100),
  manage_desc TEXT, manage_name VARCHAR(200), manage_type INTEGER
);
CREATE TABLE base_supply_rela_adjust_detail (
  supply_rela_adjust_detail_id INTEGER, adjust_desc TEXT, evaluation_grade INTEGER, evaluation_old_grade INTEGER,
  freeze_end_date DATE, material_category_id INTEGER, organization_id INTEGER, origin_rate DOUBLE PRECISION,
  origin_status INTEGER, supplier_id INTEGER, supply_relation_adjust_id INTEGER, target_rate DOUBLE PRECISION,
  target_status INTEGER
);
CREATE TABLE base_supply_relation_adjust (
  supply_relation_adjust_id INTEGER, adjust_code VARCHAR(100), adjust_desc TEXT, adjust_name VARCHAR(200),
  adjust_type INTEGER, create_by INTEGER, create_date DATE, initiator_organization INTEGER,
  initiator_phone VARCHAR(100)
);
CREATE TABLE base_sysconfig (
  sysconfig_name VARCHAR(200), sysconfig_value TEXT
);
CREATE TABLE base_tax_rate (
  tax_id INTEGER, tax_show_value VARCHAR(100), tax_value INTEGER
);
CREATE TABLE base_template (
  is_active INTEGER, template_attachment VARCHAR(64), template_name VARCHAR(200), template_type INTEGER
);
CREATE TABLE base_units (
  units_id INTEGER, units_name VARCHAR(200)
);
CREATE TABLE base_user (
  user_id INTEGER, create_date DATE, employee_id INTEGER, is_online INTEGER, oa_user_name VARCHAR(200),
  request_time DATE, user_name VARCHAR(200), user_password VARCHAR(100), user_type INTEGER
);
CREATE TABLE base_workflow (
  workflow_id INTEGER, business_invoice_id INTEGER, business_invoice_type VARCHAR(100), create_by INTEGER,
  create_date DATE, workflow_status INTEGER, workflow_title VARCHAR(200)
);
CREATE TABLE base_workflow_approve_record (
  workflow_approve_record_id INTEGER, workflow_id INTEGER, checker INTEGER
);
CREATE TABLE base_workflow_current_node (
  node_checker INTEGER, workflow_id INTEGER, workflow_node_id INTEGER
);
CREATE TABLE base_workflow_node (
  workflow_node_id INTEGER, node_type INTEGER
);
CREATE TABLE base_working_time (
  working_time_id INTEGER, work_year INTEGER, special_date DATE, day_type INTEGER, create_by INTEGER,
  create_business_role INTEGER, create_date DATE, update_by INTEGER, update_business_role INTEGER,
  update_date DATE
);
CREATE TABLE buz_all_pricing_project (
  pricing_project_id INTEGER, buz_status INTEGER
);
CREATE TABLE buz_award_result_book (
  award_count DOUBLE PRECISION, award_price_sum DOUBLE PRECISION, budget_price_totle DOUBLE PRECISION,
  final_exchange_price DOUBLE PRECISION, material_name VARCHAR(200), material_units_name VARCHAR(200),
  project_bid_id INTEGER, project_id INTEGER, project_type INTEGER, quote_count DOUBLE PRECISION,
  supplier_id INTEGER
);
CREATE TABLE buz_contract (
  contract_id INTEGER, audit_date DATE, check_delivery_by INTEGER, contract_amount DOUBLE PRECISION,
  contract_code VARCHAR(100), contract_date DATE, contract_name VARCHAR(200), contract_quota INTEGER,
  contract_status INTEGER, contract_type INTEGER, contracting_party INTEGER, create_by INTEGER,
  currency_id INTEGER, delivery_place VARCHAR(200), delivery_position INTEGER, effective_date DATE,
  invalid_date DATE, material_category_id INTEGER, quote_is_tax INTEGER, quote_type INTEGER,
  supplier_id INTEGER, supplier_name VARCHAR(200), organization_scope VARCHAR(500)
);
CREATE TABLE buz_contract_adjust (
  contract_adjust_id INTEGER, adjust_desc TEXT, adjust_name VARCHAR(200), contract_id INTEGER, create_by INTEGER,
  is_adjust_bid INTEGER
);
CREATE TABLE buz_contract_adjust_detail (
  adjust_type INTEGER, contract_adjust_id INTEGER, contract_count DOUBLE PRECISION,
  contract_price DOUBLE PRECISION, currency_id INTEGER, delivery_address_name VARCHAR(200),
  delivery_date DATE, exchange_notax_unit_price DOUBLE PRECISION, exchange_tax_unit_price DOUBLE PRECISION,
  material_code VARCHAR(100), material_desc TEXT, material_name VARCHAR(200),
  material_specification VARCHAR(200), material_units_id INTEGER, price_category INTEGER,
  sub_material_count DOUBLE PRECISION, sub_material_units_id INTEGER, tax_rate INTEGER
);
CREATE TABLE buz_contract_detail (
  contract_count DOUBLE PRECISION, contract_id INTEGER, contract_price DOUBLE PRECISION, currency_id INTEGER,
  delivery_address_name VARCHAR(200), delivery_date DATE, exchange_notax_unit_price DOUBLE PRECISION,
  exchange_tax_unit_price DOUBLE PRECISION, jd_sub_order_number VARCHAR(100), material_code VARCHAR(100),
  material_desc TEXT, material_name VARCHAR(200), material_specification VARCHAR(200),
  material_units_id INTEGER, price_category INTEGER, qct_order_detail_id VARCHAR(64),
  sub_material_count DOUBLE PRECISION, sub_material_units_id INTEGER, tax_rate INTEGER,
  qct_order_detail_status INTEGER, contract_detail_id INTEGER
);
CREATE TABLE buz_eva_again_score_adjust (
  evaluation_id INTEGER
);
CREATE TABLE buz_eva_object_score (
  dispose_type INTEGER, eva_level INTEGER, evaluation_object_id INTEGER, freeze_end_date DATE,
  score DOUBLE PRECISION
);
CREATE TABLE buz_eva_result_score_set (
  eva_result_set_id INTEGER, rate_id INTEGER, rate_name VARCHAR(200)
);
CREATE TABLE buz_eva_result_set (
  eva_result_set_id INTEGER, evaluation_id INTEGER
);
CREATE TABLE buz_evaluation (
  evaluation_id INTEGER, adjust_code VARCHAR(100), adjust_desc TEXT, adjust_name VARCHAR(200), create_by INTEGER,
  eva_end_time DATE, eva_start_time DATE, evaluation_end_month VARCHAR(100),
  evaluation_month VARCHAR(100), evaluation_plan_id INTEGER, evaluation_type INTEGER, is_expert_sign INTEGER,
  is_some_score INTEGER, respond_end_time DATE, score_sum_type INTEGER
);
CREATE TABLE buz_evaluation_expert (
  evaluation_id INTEGER, expert_add_type INTEGER, expert_mobile VARCHAR(100), expert_name VARCHAR(200),
  score_coefficient DOUBLE PRECISION
);
CREATE TABLE buz_evaluation_object (
  evaluation_object_id INTEGER, evaluation_id INTEGER, supplier_id INTEGER, supplier_name VARCHAR(200)
);
CREATE TABLE buz_evaluation_plan (
  evaluation_plan_id INTEGER, adjust_code VARCHAR(100), adjust_desc TEXT, adjust_name VARCHAR(200),
  create_by INTEGER, cycle_begin_month VARCHAR(100), evaluation_by INTEGER, evaluation_cycle INTEGER,
  evaluation_type INTEGER, is_expert_sign INTEGER, is_some_score INTEGER, performance_eva_rate_set_id INTEGER,
  score_sum_type INTEGER
);
CREATE TABLE buz_evaluation_plan_expert (
  evaluation_plan_id INTEGER, expert_add_type INTEGER, expert_mobile VARCHAR(100), expert_name VARCHAR(200),
  score_coefficient DOUBLE PRECISION
);
CREATE TABLE buz_evaluation_plan_object (
  evaluation_plan_id INTEGER, supplier_id INTEGER
);
CREATE TABLE buz_evaluation_plan_scope (
  evaluation_plan_id INTEGER, material_category_id INTEGER, organization_id INTEGER
);
CREATE TABLE buz_invoice_declare (
  invoice_declare_id INTEGER, adjust_status INTEGER, create_by INTEGER, currency_id INTEGER,
  declare_no VARCHAR(100), exchange_rate DOUBLE PRECISION, invoice_account_date DATE,
  invoice_amount DOUBLE PRECISION, invoice_date DATE, invoice_duration INTEGER,
  invoice_tax_amount DOUBLE PRECISION, invoice_total_amount DOUBLE PRECISION, invoice_type INTEGER,
  organization_id INTEGER, payment_provision_id INTEGER, supplier_id INTEGER, sap_invoice_no VARCHAR(20),
  reversal_voucher_no VARCHAR(20), reversal_date DATE
);
CREATE TABLE buz_invoice_declare_material (
  deduction_amount DOUBLE PRECISION, discount_deduction_amount DOUBLE PRECISION,
  final_notax_total_price DOUBLE PRECISION, final_tax_rate_price DOUBLE PRECISION,
  invoice_count DOUBLE PRECISION, invoice_declare_id INTEGER, invoice_remind_value DOUBLE PRECISION,
  material_code VARCHAR(100), material_name VARCHAR(200), material_units_name VARCHAR(200),
  notax_unit_price DOUBLE PRECISION, order_code VARCHAR(100), other_deduction_amount DOUBLE PRECISION,
  quality_deduction_amount DOUBLE PRECISION, storage_order_code VARCHAR(100), tax_rate INTEGER,
  tax_total_price DOUBLE PRECISION, tax_unit_price DOUBLE PRECISION
);
CREATE TABLE buz_invoice_deduction_detail (
  deduction_amount DOUBLE PRECISION, deduction_code VARCHAR(100), deduction_desc TEXT, deduction_type INTEGER,
  invoice_id INTEGER, unwritten_amount DOUBLE PRECISION
);
CREATE TABLE buz_invoice_detail (
  invoice_date DATE, invoice_declare_id INTEGER, invoice_memo TEXT, invoice_money DOUBLE PRECISION,
  invoice_no VARCHAR(100), invoice_tax_amount DOUBLE PRECISION, invoice_total DOUBLE PRECISION, tax_rate INTEGER
);
CREATE TABLE buz_meeting (
  meeting_id INTEGER, conference_id VARCHAR(64), meeting_status INTEGER, metting_room_id INTEGER,
  start_time DATE
);
CREATE TABLE buz_meeting_video_list (
  temp_conference_id VARCHAR(64), conference_id VARCHAR(64), create_date DATE, meeting_room_id INTEGER,
  real_end_time DATE, real_start_time DATE, record_down_url VARCHAR(200), record_url VARCHAR(200),
  user_id VARCHAR(64), video_attachment VARCHAR(64), video_id INTEGER
);
CREATE TABLE buz_offline_pri_pro_bid (
  offline_pri_pro_bid_id INTEGER, budget_desc TEXT, budget_source INTEGER, budget_type INTEGER,
  delivery_address_name VARCHAR(200), delivery_date DATE, material_budget_price DOUBLE PRECISION,
  material_code VARCHAR(100), material_count DOUBLE PRECISION, material_desc TEXT, material_name VARCHAR(200),
  material_specification VARCHAR(200), material_units_id INTEGER, offline_pricing_project_id INTEGER,
  sub_material_count DOUBLE PRECISION, sub_material_units_id INTEGER
);
CREATE TABLE buz_offline_pri_pro_sup (
  offline_pri_pro_sup_id INTEGER, supplier_name VARCHAR(200)
);
CREATE TABLE buz_offline_pricing_project (
  offline_pricing_project_id INTEGER, award_price_sum DOUBLE PRECISION, award_tactics INTEGER,
  budget_price_sum DOUBLE PRECISION, create_by INTEGER, create_date DATE, currency_id INTEGER,
  material_category_id INTEGER, organization_id INTEGER, project_code VARCHAR(100),
  project_complete_date DATE, project_desc TEXT, project_name VARCHAR(200), project_status INTEGER,
  quote_is_tax INTEGER, quote_type INTEGER, saving_price_sum DOUBLE PRECISION, send_notice_by INTEGER,
  top_material_category_id INTEGER
);
CREATE TABLE buz_offline_pro_a_pgm_s_bid (
  award_amount DOUBLE PRECISION, exchange_notax_unit_price DOUBLE PRECISION,
  exchange_quote_price DOUBLE PRECISION, offline_pri_pro_bid_id INTEGER, offline_pri_pro_sup_id INTEGER,
  offline_pricing_project_id INTEGER, offline_pro_a_pgm_s_qut_id INTEGER, quote_count DOUBLE PRECISION
);
CREATE TABLE buz_offline_pro_a_pgm_s_qut (
  offline_pro_a_pgm_s_qut_id INTEGER, award_price_per DOUBLE PRECISION, award_price_sum DOUBLE PRECISION,
  award_state_desc TEXT, offline_pri_pro_sup_id INTEGER, offline_pricing_project_id INTEGER,
  quote_price_sum DOUBLE PRECISION, quote_state_desc TEXT, saving_price_sum DOUBLE PRECISION, total_sort INTEGER
);
CREATE TABLE buz_offline_sup_quote (
  offline_pricing_project_id INTEGER
);
CREATE TABLE buz_online_clarify_before_bid (
  clarify_code VARCHAR(100), clarify_content TEXT, clarify_id INTEGER, clarify_title VARCHAR(200),
  create_by INTEGER, create_date DATE, project_id INTEGER
);
CREATE TABLE buz_online_evaluation (
  online_evaluation_id INTEGER, adjust_desc TEXT, create_business_role INTEGER, create_by INTEGER,
  create_date DATE, online_pricing_project_id INTEGER
);
CREATE TABLE buz_online_evaluation_adjust (
  online_evaluation_adjust_id INTEGER, adjust_cause VARCHAR(200), create_by INTEGER, create_date DATE,
  online_pricing_project_code VARCHAR(100), online_pricing_project_name VARCHAR(200)
);
CREATE TABLE buz_online_evaluation_expert (
  online_evaluation_expert_id INTEGER, employee_id INTEGER, expert_add_type INTEGER, expert_email VARCHAR(200),
  expert_mobile VARCHAR(100), expert_name VARCHAR(200), expert_role INTEGER, expert_type INTEGER,
  is_purchase INTEGER, online_evaluation_id INTEGER, organization_name VARCHAR(200)
);
CREATE TABLE buz_online_pri_pro_bid (
  online_pri_pro_bid_id INTEGER, budget_desc TEXT, budget_source INTEGER, budget_type INTEGER,
  delivery_date DATE, display_order INTEGER, material_budget_price DOUBLE PRECISION,
  material_code VARCHAR(100), material_count DOUBLE PRECISION, material_desc TEXT, material_name VARCHAR(200),
  material_specification VARCHAR(200), material_units_id INTEGER, online_pricing_project_id INTEGER,
  price_category INTEGER, sub_material_units_id INTEGER, tax_rate INTEGER, client_inquiry_goods_id VARCHAR(64),
  inquiry_goods_id INTEGER
);
CREATE TABLE buz_online_pri_pro_s_bid_quote (
  quotation_goods_id VARCHAR(64), is_pricing_cali INTEGER, online_pri_pro_s_bid_quote_id INTEGER,
  online_pricing_project_id INTEGER, online_sup_quote_id INTEGER, online_sup_bid_tenders_id INTEGER,
  online_pri_pro_tenders_id INTEGER, online_pri_pro_bid_id INTEGER, online_pri_pro_sup_id INTEGER,
  quote_count DOUBLE PRECISION, tax_rate INTEGER, quote_price DOUBLE PRECISION,
  quote_price_encrypt VARCHAR(100), exchange_quote_price DOUBLE PRECISION, tax_unit_price DOUBLE PRECISION,
  tax_unit_price_en VARCHAR(100), notax_unit_price DOUBLE PRECISION, exchange_tax_unit_price DOUBLE PRECISION,
  exchange_notax_unit_price DOUBLE PRECISION, tax_total_price DOUBLE PRECISION,
  tax_total_price_en VARCHAR(100), notax_total_price DOUBLE PRECISION,
  exchange_tax_total_price DOUBLE PRECISION, exchange_notax_total_price DOUBLE PRECISION,
  delivery_date DATE, quote_status INTEGER, consult_flag INTEGER, quote_price_sort INTEGER,
  tax_total_price_sort INTEGER, notax_total_price_sort INTEGER, award_price DOUBLE PRECISION,
  award_amount DOUBLE PRECISION, award_percent DOUBLE PRECISION, award_price_sum DOUBLE PRECISION,
  saving_price_sum DOUBLE PRECISION, is_award INTEGER, quote_date DATE, quote_form INTEGER,
  is_quote_form INTEGER
);
CREATE TABLE buz_online_pri_pro_sup (
  online_pri_pro_sup_id INTEGER, contacter_mobile VARCHAR(100), is_use INTEGER,
  online_pricing_project_id INTEGER, primary_contacter VARCHAR(100), supplier_code VARCHAR(100),
  supplier_id INTEGER, supplier_name VARCHAR(200), is_temporary INTEGER, primary_employeeid INTEGER,
  contacter_email VARCHAR(200), supply_relation_id INTEGER, organization_id INTEGER,
  material_category_id INTEGER, supply_relation_rate INTEGER, sup_buz_status INTEGER, referrer_by INTEGER,
  referrer_business_role INTEGER, supplier_source INTEGER, attend_type INTEGER,
  bid_weights_num DOUBLE PRECISION, default_currency_id INTEGER, bid_default_rate DOUBLE PRECISION,
  bid_warn_step DOUBLE PRECISION, bid_warn_step_units INTEGER, delay_quote_num INTEGER, is_allow_award INTEGER
);
CREATE TABLE buz_online_pri_pro_sup_attend (
  attend_status INTEGER, online_pri_pro_sup_id INTEGER, online_pricing_project_id INTEGER,
  qualify_audit_desc TEXT, qualify_audit_result INTEGER, online_pri_pro_sup_attend_id INTEGER,
  attend_type INTEGER, invite_times INTEGER, can_view_bid INTEGER, can_quote_bid INTEGER, bid_file_fee INTEGER,
  margin_fee INTEGER, is_enter_detail INTEGER, is_sign_in INTEGER, sign_in_date DATE, invial_by INTEGER,
  invial_date DATE, client_response_msec DOUBLE PRECISION, client_response_time DATE,
  client_online_status INTEGER, sign_up_date DATE, quote_date DATE, is_allow_quote INTEGER
);
CREATE TABLE buz_online_pricing_project (
  online_pricing_project_id INTEGER, apply_end_date DATE, award_tactics INTEGER, bid_end_date DATE,
  bid_file_fee DOUBLE PRECISION, bid_open_date DATE, bid_open_final_date DATE,
  bidding_requirement TEXT, budget_price_sum DOUBLE PRECISION, buz_status INTEGER, create_by INTEGER,
  create_date DATE, is_bid_evaluation INTEGER, is_online_evaluation INTEGER, margin_fee DOUBLE PRECISION,
  material_category_id INTEGER, operation_mode INTEGER, organization_id VARCHAR(500),
  parent_project_id INTEGER, project_code VARCHAR(100), project_complete_date DATE,
  project_currency INTEGER, project_desc TEXT, project_name VARCHAR(200), project_type INTEGER,
  quote_is_tax INTEGER, quote_type INTEGER, supplier_select_type INTEGER, top_material_category_id INTEGER,
  client_inquiry_id VARCHAR(64), inquiry_id INTEGER, part_quote_allow INTEGER
);
CREATE TABLE buz_online_pro_a_pgm_bid (
  award_amount DOUBLE PRECISION, award_price_sum DOUBLE PRECISION, budget_price_sum DOUBLE PRECISION,
  online_pri_pro_bid_id INTEGER, online_pro_award_program_id INTEGER
);
CREATE TABLE buz_online_pro_a_pgm_s_bid (
  exchange_quote_price DOUBLE PRECISION, online_pri_pro_bid_id INTEGER, online_pri_pro_sup_id INTEGER,
  online_pro_award_program_id INTEGER, quote_count DOUBLE PRECISION
);
CREATE TABLE buz_online_pro_a_pgm_s_qut (
  award_price_per DOUBLE PRECISION, award_price_sum DOUBLE PRECISION, award_state_desc TEXT,
  exchange_price_sum DOUBLE PRECISION, online_pri_pro_sup_id INTEGER, online_pro_award_program_id INTEGER,
  quote_state_desc TEXT, saving_price_sum DOUBLE PRECISION, total_sort INTEGER
);
CREATE TABLE buz_online_pro_adjustemployee (
  online_pro_adjustemployee_id INTEGER, ajust_type INTEGER, department_name VARCHAR(200),
  employee_contact VARCHAR(100), employee_id INTEGER, employee_name VARCHAR(200), employee_source INTEGER,
  employee_type INTEGER, expert_email VARCHAR(200), expert_type INTEGER, is_purchase INTEGER,
  online_evaluation_adjust_id INTEGER, role_type INTEGER, user_name VARCHAR(200)
);
CREATE TABLE buz_online_pro_award_program (
  online_pro_award_program_id INTEGER, award_memo TEXT, award_price_sum DOUBLE PRECISION,
  budget_price_sum DOUBLE PRECISION, create_by INTEGER, create_date DATE, online_pricing_project_id INTEGER,
  program_name VARCHAR(200), saving_price_sum DOUBLE PRECISION
);
CREATE TABLE buz_online_pro_employee (
  online_pro_employee_id INTEGER, department_name VARCHAR(200), employee_contact VARCHAR(100),
  employee_id INTEGER, employee_name VARCHAR(200), employee_source INTEGER, online_pricing_project_id INTEGER,
  role_type INTEGER, user_name VARCHAR(200)
);
CREATE TABLE buz_online_pro_review_result (
  online_pro_review_result_id INTEGER, create_business_role INTEGER, create_by INTEGER, create_date DATE,
  online_pricing_project_id INTEGER, review_desc TEXT
);
CREATE TABLE buz_online_pro_team_mem_sel (
  online_pro_team_mem_sel_id INTEGER, business_role_id INTEGER, employee_id INTEGER, employee_name VARCHAR(200),
  old_employee_id INTEGER, old_employee_name VARCHAR(200), online_evaluation_adjust_id INTEGER,
  online_pricing_project_id INTEGER, online_pro_team_members_id INTEGER
);
CREATE TABLE buz_online_pro_team_members (
  online_pro_team_members_id INTEGER, employee_id INTEGER, employee_name VARCHAR(200),
  online_pricing_project_id INTEGER, project_role_id INTEGER
);
CREATE TABLE buz_online_project_change (
  online_project_change_id INTEGER, addempids TEXT, addsupids TEXT, change_app_end_date DATE,
  change_bid_end_date DATE, change_desc TEXT, change_type INTEGER, clarify_end_date DATE,
  create_by INTEGER, create_date DATE, finial_bid_open_date DATE, online_pricing_project_id INTEGER,
  pre_app_end_date DATE, pre_bid_end_date DATE, pre_bid_open_date DATE,
  pre_clarify_end_date DATE, qualification_date_desc TEXT, qualification_desc TEXT
);
CREATE TABLE buz_online_sup_invalid (
  online_sup_invalid_id INTEGER, adjust_name VARCHAR(200), adjust_type INTEGER, create_by INTEGER,
  create_date DATE, online_pricing_project_id INTEGER
);
CREATE TABLE buz_online_sup_invalid_detail (
  detail_desc TEXT, online_pri_pro_sup_id INTEGER, online_sup_invalid_id INTEGER
);
CREATE TABLE buz_online_sup_quote (
  online_pricing_project_id INTEGER, online_sup_quote_id INTEGER, online_pri_pro_sup_id INTEGER,
  quote_type INTEGER, quote_currency_id INTEGER, quote_price_sum DOUBLE PRECISION,
  quote_price_sum_encrypt VARCHAR(100), quote_date DATE, quote_state_desc VARCHAR(200),
  buz_status INTEGER, create_date DATE
);
CREATE TABLE buz_order (
  order_id INTEGER, audit_date DATE, confirm_type INTEGER, create_business_role INTEGER, create_by INTEGER,
  currency_id INTEGER, delivery_place VARCHAR(200), delivery_rule INTEGER, order_amount DOUBLE PRECISION,
  order_buz_type INTEGER, order_clause_desc TEXT, order_code VARCHAR(100), order_date DATE, order_desc TEXT,
  order_name VARCHAR(200), order_status INTEGER, organization_id INTEGER, payment_provision_id INTEGER,
  supplier_id INTEGER
);
CREATE TABLE buz_order_change (
  order_change_id INTEGER, change_memo TEXT, contacter_phone VARCHAR(100), create_by INTEGER,
  create_date DATE, delivery_place VARCHAR(200), delivery_rule INTEGER, old_delivery_place VARCHAR(200),
  old_delivery_rule INTEGER, old_order_clause_desc TEXT, old_payment_provision_id INTEGER,
  order_change_no VARCHAR(100), order_clause_desc TEXT, order_id INTEGER, payment_provision_id INTEGER
);
CREATE TABLE buz_order_change_detail (
  order_change_detail_id INTEGER, change_instructions TEXT, delivery_date DATE, material_units_id INTEGER,
  need_count DOUBLE PRECISION, old_delivery_date DATE, old_need_count DOUBLE PRECISION,
  old_sub_material_count DOUBLE PRECISION, old_tax_rate INTEGER, order_change_id INTEGER,
  order_detail_id INTEGER, sub_material_units_id INTEGER, tax_rate INTEGER
);
CREATE TABLE buz_order_detail (
  order_detail_id INTEGER, data_source INTEGER, delivery_address_name VARCHAR(200), delivery_date DATE,
  display_order INTEGER, material_code VARCHAR(100), material_name VARCHAR(200),
  material_specification VARCHAR(200), material_units_id INTEGER, need_count DOUBLE PRECISION,
  notax_total_price DOUBLE PRECISION, notax_unit_price DOUBLE PRECISION, order_detail_desc TEXT,
  order_id INTEGER, order_price DOUBLE PRECISION, sub_material_count DOUBLE PRECISION,
  sub_material_units_id INTEGER, tax_rate INTEGER, tax_total_price DOUBLE PRECISION,
  tax_unit_price DOUBLE PRECISION
);
CREATE TABLE buz_order_type (
  order_type_id INTEGER, order_type_name VARCHAR(200)
);
CREATE TABLE buz_payment_advance (
  adjust_desc TEXT, advances_req_code VARCHAR(100), advances_type INTEGER, cancellarion_amount DOUBLE PRECISION,
  pay_amount DOUBLE PRECISION, payment_req_order_id INTEGER
);
CREATE TABLE buz_payment_advances_con (
  payment_advances_con_id INTEGER, advances_req_id INTEGER, check_delivery_name VARCHAR(200),
  contract_amount DOUBLE PRECISION, contract_class INTEGER, contract_code VARCHAR(100), contract_date DATE,
  contract_name VARCHAR(200), material_category_id INTEGER, payment_amount DOUBLE PRECISION
);
CREATE TABLE buz_payment_advances_req (
  payment_advances_req_id INTEGER, advances_req_code VARCHAR(100), contract_source INTEGER, create_by INTEGER,
  create_by_organization_id INTEGER, currency_id INTEGER, pay_amount DOUBLE PRECISION, pay_content TEXT,
  pay_date DATE, payment_desc TEXT, payment_mode INTEGER, req_date DATE, req_type INTEGER,
  supplier_name VARCHAR(200)
);
CREATE TABLE buz_payment_contract (
  contract_attachment VARCHAR(64), contract_code VARCHAR(100), contract_creater_name VARCHAR(200),
  contract_date DATE, contract_name VARCHAR(200), contract_type INTEGER, material_category_id INTEGER,
  payment_req_order_id INTEGER
);
CREATE TABLE buz_payment_invoice (
  adjust_desc TEXT, invoice_code VARCHAR(100), invoice_date DATE, invoice_no VARCHAR(100),
  invoice_pay_date DATE, invoice_pay_rule INTEGER, invoice_total DOUBLE PRECISION, invoice_type INTEGER,
  pay_total_invoice DOUBLE PRECISION, payed_total DOUBLE PRECISION, payment_req_order_id INTEGER
);
CREATE TABLE buz_payment_req_order (
  payment_req_order_id INTEGER, create_by INTEGER, currency_id INTEGER, del_total DOUBLE PRECISION,
  order_code VARCHAR(100), order_date DATE, order_type INTEGER, organization_id INTEGER, pay_content TEXT,
  pay_date DATE, pay_rule INTEGER, pay_total DOUBLE PRECISION, payment_desc TEXT, payment_mode INTEGER,
  real_pay_total DOUBLE PRECISION, supplier_id INTEGER
);
CREATE TABLE buz_performance_eva_rate_set (
  performance_eva_rate_set_id INTEGER, set_name VARCHAR(200)
);
CREATE TABLE buz_price_apply (
  price_apply_id INTEGER, adjust_code VARCHAR(100), adjust_custom_type INTEGER, adjust_desc TEXT,
  adjust_name VARCHAR(200), adjust_status INTEGER, agreement_name VARCHAR(200), create_by INTEGER,
  create_date DATE, default_currency_id INTEGER, material_category_id INTEGER, organization_id INTEGER,
  pricing_project_id INTEGER, project_complete_date DATE, quote_is_tax INTEGER, quote_type INTEGER,
  request_type INTEGER, send_notice_by INTEGER, supplier_id INTEGER, top_material_category_id INTEGER
);
CREATE TABLE buz_price_apply_detail (
  price_apply_detail_id INTEGER, apply_price DOUBLE PRECISION, budget_desc TEXT, budget_source INTEGER,
  budget_type INTEGER, delivery_address_name VARCHAR(200), delivery_date DATE,
  material_budget_price DOUBLE PRECISION, material_code VARCHAR(100), material_count DOUBLE PRECISION,
  material_desc TEXT, material_name VARCHAR(200), material_specification VARCHAR(200), material_units_id INTEGER,
  price_apply_id INTEGER, sub_material_count DOUBLE PRECISION, sub_material_units_id INTEGER,
  supplier_id INTEGER, tax_rate INTEGER
);
CREATE TABLE buz_purchase_program (
  purchase_program_id INTEGER, budget_amount DOUBLE PRECISION, create_business_role INTEGER, create_by INTEGER,
  create_date DATE, currency_id INTEGER, is_group_purchasing INTEGER, material_category_id INTEGER,
  organization_id VARCHAR(500), pricing_type INTEGER, program_code VARCHAR(100), program_desc TEXT,
  program_name VARCHAR(200), supplier_select_type INTEGER
);
CREATE TABLE buz_purchase_program_material (
  delivery_address_name VARCHAR(200), delivery_date DATE, display_order INTEGER, material_code VARCHAR(100),
  material_count DOUBLE PRECISION, material_desc TEXT, material_name VARCHAR(200), material_source INTEGER,
  material_specification VARCHAR(200), material_units_id INTEGER, need_organization_id INTEGER,
  purchase_program_id INTEGER, sub_material_count DOUBLE PRECISION, sub_material_units_id INTEGER,
  tax_rate INTEGER
);
CREATE TABLE buz_purchase_program_supplier (
  purchase_program_supplier_id INTEGER, contacter_mobile VARCHAR(100), primary_contacter VARCHAR(100),
  purchase_program_id INTEGER, supplier_code VARCHAR(100), supplier_name VARCHAR(200), supplier_source INTEGER
);
CREATE TABLE buz_purchase_req_adjust_det (
  delivery_address_name VARCHAR(200), delivery_date DATE, line_number INTEGER,
  material_budget_price DOUBLE PRECISION, material_category_id INTEGER, material_code VARCHAR(100),
  material_count DOUBLE PRECISION, material_desc TEXT, material_name VARCHAR(200),
  material_price DOUBLE PRECISION, material_source INTEGER, material_specification VARCHAR(200),
  material_units_id INTEGER, need_organization_id INTEGER, purchase_request_adjust_id INTEGER,
  sub_material_units_id INTEGER, supplier_name VARCHAR(200), tax_rate INTEGER
);
CREATE TABLE buz_purchase_request_adjust (
  purchase_request_adjust_id INTEGER, adjust_code VARCHAR(100), adjust_date DATE, adjust_desc TEXT,
  adjust_name VARCHAR(200), create_business_role INTEGER, create_by INTEGER, create_date DATE,
  material_category_id INTEGER, need_organization_id INTEGER, organization_id INTEGER, type_define_id INTEGER
);
CREATE TABLE buz_purchasecontents_addetail (
  purchasecontents_addetail_id INTEGER, adjust_price DOUBLE PRECISION, currency_id INTEGER,
  current_price DOUBLE PRECISION, invalid_date DATE, material_code VARCHAR(100), material_name VARCHAR(200),
  material_specification VARCHAR(200), material_units_name VARCHAR(200), purchasecontents_adjust_id INTEGER,
  supplier_name VARCHAR(200), tax_rate INTEGER
);
CREATE TABLE buz_purchasecontents_adjust (
  purchasecontents_adjust_id INTEGER, comments TEXT, create_business_role INTEGER, create_by INTEGER,
  create_date DATE, purchasecontents_adjust_code VARCHAR(100), purchasecontents_adjust_name VARCHAR(200)
);
CREATE TABLE buz_seal (
  seal_id INTEGER, azt_id VARCHAR(64), make_code VARCHAR(100), make_name VARCHAR(200), seal_code VARCHAR(100),
  seal_type INTEGER
);
CREATE TABLE buz_sync_time (
  sync_time_id INTEGER, table_name VARCHAR(200), last_sync_time DATE
);
CREATE TABLE buz_tl_evaluation (
  evaluation_template_id INTEGER, online_evaluation_id INTEGER, online_pricing_project_id INTEGER
);
CREATE TABLE buz_tl_pri_pro_sup (
  tl_pri_pro_sup_id INTEGER, supplier_id INTEGER, tl_pricing_project_id INTEGER, tender_ca_text TEXT
);
CREATE TABLE buz_tl_pricing_project (
  tl_pricing_project_id INTEGER, active_status INTEGER, create_by INTEGER, is_bid_evaluation INTEGER,
  organization_id INTEGER, project_code VARCHAR(100), project_name VARCHAR(200), project_tender_id INTEGER
);
CREATE TABLE buz_tl_project_info (
  active_status INTEGER, contact_mobile VARCHAR(100), project_contact VARCHAR(100),
  project_info_code VARCHAR(100), project_info_id INTEGER, project_info_name VARCHAR(200)
);
CREATE TABLE buz_tl_project_tender (
  active_status INTEGER, bidding_form INTEGER, project_info_id INTEGER, project_tender_id INTEGER,
  tender_code VARCHAR(100), tender_name VARCHAR(200), tender_style INTEGER, tender_type INTEGER
);
CREATE TABLE buz_type_define (
  type_define_id INTEGER, plan_type_name VARCHAR(200)
);
CREATE TABLE buz_valid_pri_ad_detail (
  valid_pri_ad_detail_id INTEGER, contract_count DOUBLE PRECISION, contract_id INTEGER,
  contract_price DOUBLE PRECISION, currency_id INTEGER, data_source INTEGER, effective_date DATE,
  invalid_date DATE, material_code VARCHAR(100), material_name VARCHAR(200),
  material_specification VARCHAR(200), material_units_name VARCHAR(200), new_contract_price DOUBLE PRECISION,
  new_invalid_date DATE, new_valid_price_type INTEGER, organization_name VARCHAR(200),
  price_discount DOUBLE PRECISION, supplier_name VARCHAR(200), valid_price_adjust_id INTEGER,
  valid_price_type INTEGER
);
CREATE TABLE buz_valid_price_adjust (
  valid_price_adjust_id INTEGER, adjust_code VARCHAR(100), adjust_desc TEXT, create_by INTEGER,
  create_date DATE
);
CREATE TABLE buz_waste_mate_a_pgm_bid (
  award_amount DOUBLE PRECISION, award_price_sum DOUBLE PRECISION, budget_price_sum DOUBLE PRECISION,
  waste_mate_award_program_id INTEGER, waste_mate_pro_bid_id INTEGER
);
CREATE TABLE buz_waste_mate_a_pgm_s_bid (
  exchange_quote_price DOUBLE PRECISION, quote_count DOUBLE PRECISION, waste_mate_award_program_id INTEGER,
  waste_mate_pro_bid_id INTEGER, waste_mate_pro_sup_id INTEGER
);
CREATE TABLE buz_waste_mate_a_pgm_s_qut (
  award_price_per DOUBLE PRECISION, award_price_sum DOUBLE PRECISION, award_state_desc TEXT,
  exchange_price_sum DOUBLE PRECISION, quote_state_desc TEXT, saving_price_sum DOUBLE PRECISION,
  total_sort INTEGER, waste_mate_award_program_id INTEGER, waste_mate_pro_sup_id INTEGER
);
CREATE TABLE buz_waste_mate_award_program (
  waste_mate_award_program_id INTEGER, award_memo TEXT, award_price_sum DOUBLE PRECISION,
  budget_price_sum DOUBLE PRECISION, create_by INTEGER, create_date DATE, program_name VARCHAR(200),
  saving_price_sum DOUBLE PRECISION, waste_mate_project_id INTEGER
);
CREATE TABLE buz_waste_mate_pro_bid (
  waste_mate_pro_bid_id INTEGER, bid_start_price DOUBLE PRECISION, budget_type INTEGER, delivery_date DATE,
  display_order INTEGER, material_budget_price DOUBLE PRECISION, material_code VARCHAR(100),
  material_count DOUBLE PRECISION, material_desc TEXT, material_name VARCHAR(200),
  material_specification VARCHAR(200), material_units_id INTEGER, min_step DOUBLE PRECISION,
  min_step_units INTEGER, sub_material_units_id INTEGER, tax_rate INTEGER, waste_mate_project_id INTEGER
);
CREATE TABLE buz_waste_mate_pro_sup (
  waste_mate_pro_sup_id INTEGER, bid_weights_num DOUBLE PRECISION, contacter_mobile VARCHAR(100), is_use INTEGER,
  primary_contacter VARCHAR(100), supplier_code VARCHAR(100), supplier_name VARCHAR(200),
  waste_mate_project_id INTEGER
);
CREATE TABLE buz_waste_mate_pro_sup_attend (
  attend_status INTEGER, qualify_audit_desc TEXT, qualify_audit_result INTEGER, waste_mate_pro_sup_id INTEGER,
  waste_mate_project_id INTEGER
);
CREATE TABLE buz_waste_mate_project (
  waste_mate_project_id INTEGER, award_tactics INTEGER, bid_closed INTEGER, bid_end_date DATE,
  bid_file_fee DOUBLE PRECISION, bid_objects INTEGER, bid_open_date DATE, bid_rules INTEGER,
  bid_weights_use INTEGER, bidding_requirement TEXT, budget_price_sum DOUBLE PRECISION, create_by INTEGER,
  create_date DATE, delay_bid_limit INTEGER, delay_bid_num INTEGER, delay_bid_rule INTEGER,
  delay_bid_time INTEGER, delay_bid_use INTEGER, delivery_place VARCHAR(200), formal_bid_time INTEGER,
  is_show_quote INTEGER, margin_fee DOUBLE PRECISION, material_category_id INTEGER, organization_id VARCHAR(500),
  part_quote_allow INTEGER, project_code VARCHAR(100), project_currency INTEGER, project_desc TEXT,
  project_name VARCHAR(200), quote_is_tax INTEGER, quote_type INTEGER, supplier_num_show INTEGER,
  supplier_select_type INTEGER
);
CREATE TABLE buz_waste_project_change (
  waste_project_change_id INTEGER, addempids TEXT, addsupids TEXT, change_app_end_date DATE,
  change_bid_end_date DATE, change_bid_open_date DATE, change_desc TEXT, change_type INTEGER,
  create_by INTEGER, create_date DATE, finial_bid_open_date DATE, pre_app_end_date DATE,
  pre_bid_end_date DATE, pre_bid_open_date DATE, qualification_desc TEXT,
  waste_mate_project_id INTEGER
);
CREATE TABLE buz_waste_review_result (
  waste_review_result_id INTEGER, create_business_role INTEGER, create_by INTEGER, create_date DATE,
  review_desc TEXT, waste_mate_project_id INTEGER
);

CREATE SEQUENCE sq_working_time START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_sync_time START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_schema_task_process START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_schema_task_history START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_meeting_video_list START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_seal START WITH 1 INCREMENT BY 1;


-- ==== 统计数据库（StatConnString；替身库 epsstat） ====
-- 年表 BUZ_SERVICE_SYNC_RECORD_<yyyy> 及其序列由 ServiceSyncRecordDao 在运行时创建
-- （Oracle DDL；替身上由 stubs/Data/mariadb-compat.sql 预先创建）。
CREATE TABLE buz_contract_report (
  contract_num INTEGER, report_date INTEGER, report_month INTEGER, report_year INTEGER,
  total_price DOUBLE PRECISION
);
CREATE TABLE buz_order_report (
  order_num INTEGER, report_date INTEGER, report_month INTEGER, report_year INTEGER,
  total_price DOUBLE PRECISION
);
CREATE TABLE buz_supplier_report (
  qualified_num INTEGER, register_num INTEGER, report_date INTEGER, report_month INTEGER, report_year INTEGER
);
CREATE TABLE inviteawardresult (
  inviteid INTEGER, inviteno VARCHAR(100), invitetypeid INTEGER, awardcount DOUBLE PRECISION,
  awardprice DOUBLE PRECISION, bidcount INTEGER, budgetprice DOUBLE PRECISION, buycount INTEGER,
  buygroupcode VARCHAR(100), buygroupid INTEGER, buygroupname VARCHAR(200), companyid INTEGER,
  companyname VARCHAR(200), companyorder INTEGER, companyshortname VARCHAR(200), createby INTEGER,
  createman VARCHAR(100), deletememo TEXT, finishtime DATE, invitename VARCHAR(200),
  inviteproduct VARCHAR(100), inviteproductid INTEGER, inviteproductunit VARCHAR(200), invitetype VARCHAR(100),
  invitetypename VARCHAR(200), isdelete INTEGER, openerdeptid INTEGER, openerid INTEGER, openername VARCHAR(200),
  opentime DATE, supplierid INTEGER, supplierlegalperson VARCHAR(100), suppliername VARCHAR(200),
  topgroupcode VARCHAR(100), topgroupname VARCHAR(200)
);

-- ==== AZT 签章数据库（AZTConnstr；替身库 azt） ====
CREATE TABLE tbl_seal (
  id INTEGER, associater_id_number VARCHAR(100), associater_name VARCHAR(200), seal_code VARCHAR(100),
  seal_make_time DATE, seal_state INTEGER, seal_type INTEGER
);

-- ==== SAP（SapServiceDao）与 Cydedor（CydedorServiceDao）的表和序列（EPS 数据库） ====
CREATE TABLE base_material (
  material_id INTEGER, material_code VARCHAR(50), material_name VARCHAR(200),
  material_specification VARCHAR(500), material_units_name VARCHAR(50), material_category_code VARCHAR(50),
  material_desc VARCHAR(1000)
);
CREATE TABLE base_currency_rate (
  currency_rate_id INTEGER, from_currency VARCHAR(10), to_currency VARCHAR(10), valid_date DATE,
  exchange_rate DOUBLE PRECISION
);
CREATE TABLE base_sap_dictionary (
  sap_dictionary_id INTEGER, dict_type VARCHAR(50), dict_code VARCHAR(50), dict_name VARCHAR(200),
  dict_value VARCHAR(200), dict_desc VARCHAR(500)
);
CREATE TABLE buz_purchase_request_material (
  purchase_request_material_id INTEGER, pr_no VARCHAR(20), pr_line_no VARCHAR(10), factory_code VARCHAR(10),
  material_code VARCHAR(50), material_name VARCHAR(200), material_count DOUBLE PRECISION,
  material_units_name VARCHAR(50), delivery_date DATE, request_type VARCHAR(10),
  purchase_group_code VARCHAR(10), request_employee VARCHAR(50), request_date DATE, active_status INTEGER
);
CREATE TABLE buz_sap_order (
  sap_order_id INTEGER, order_code VARCHAR(20), order_line_no INTEGER, eps_order_code VARCHAR(50),
  supplier_code VARCHAR(20), material_code VARCHAR(50), material_name VARCHAR(200),
  order_number DOUBLE PRECISION, material_units_name VARCHAR(50), order_price DOUBLE PRECISION,
  currency_code VARCHAR(10), factory_code VARCHAR(10), delivery_date DATE, order_date DATE,
  receive_status INTEGER
);
CREATE TABLE buz_in_storage (
  in_storage_id INTEGER, storage_code VARCHAR(20), storage_linenum INTEGER, in_storage_type INTEGER,
  business_type INTEGER, storage_move_type INTEGER, factory_code VARCHAR(10), supplier_code VARCHAR(20),
  material_code VARCHAR(50), order_code VARCHAR(20), order_linenum INTEGER, in_storage_number DOUBLE PRECISION,
  material_units_name VARCHAR(50), post_date DATE, price DOUBLE PRECISION, currency_code VARCHAR(10),
  reference_code VARCHAR(20), reference_linenum INTEGER
);
CREATE TABLE buz_sap_payment_record (
  sap_payment_record_id INTEGER, payment_voucher_no VARCHAR(20), fiscal_year VARCHAR(4),
  company_code VARCHAR(10), supplier_code VARCHAR(20), invoice_no VARCHAR(50), pay_amount DOUBLE PRECISION,
  currency_code VARCHAR(10), pay_date DATE
);
CREATE SEQUENCE sq_online_pri_pro_sup START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_online_pri_pro_sup_attend START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_online_sup_quote START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_online_pri_pro_s_bid_quote START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_material START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_currency_rate START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_sap_dictionary START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_purchase_request_material START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_sap_order START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_in_storage START WITH 1 INCREMENT BY 1;
CREATE SEQUENCE sq_sap_payment_record START WITH 1 INCREMENT BY 1;
