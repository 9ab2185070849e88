-- The site's database: every table the pages read or write, and the rows the site cannot be
-- used without. Loaded by start.sh as MariaDB's root; safe to load again.
CREATE DATABASE IF NOT EXISTS sybevan CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'sybevan'@'localhost' IDENTIFIED BY 'sybevan';
CREATE USER IF NOT EXISTS 'sybevan'@'127.0.0.1' IDENTIFIED BY 'sybevan';
GRANT ALL PRIVILEGES ON sybevan.* TO 'sybevan'@'localhost';
GRANT ALL PRIVILEGES ON sybevan.* TO 'sybevan'@'127.0.0.1';
USE sybevan;

-- Login accounts (Account/Login.aspx); password holds SHA2(password, 256).
CREATE TABLE IF NOT EXISTS user_master (
  user_id VARCHAR(50) NOT NULL PRIMARY KEY,
  password CHAR(64) NOT NULL,
  name VARCHAR(100) NOT NULL,
  role VARCHAR(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS ulb_master (
  ulb_code VARCHAR(10) NOT NULL PRIMARY KEY,
  ulb_name VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS freshwaste_plantmaster (
  slno VARCHAR(10) NOT NULL PRIMARY KEY,
  ulb_code VARCHAR(10), ulb_name VARCHAR(100), plant_name VARCHAR(200), capacity DOUBLE,
  civil_work_aafs_memo_no VARCHAR(100), civil_work_aafs_memo_dt DATE NULL, civil_work_aafs_amt DOUBLE NULL,
  tender_called VARCHAR(20), tender_finalized VARCHAR(20), tender_finalized_call INT NULL,
  tender_no VARCHAR(100), tender_dt DATE NULL, tender_amt DOUBLE NULL, no_of_participants INT NULL, L1_bidder_nm VARCHAR(200),
  wkord_issued VARCHAR(20), wkord_no VARCHAR(100), wkord_dt DATE NULL, wkord_amt DOUBLE NULL,
  install_tranformer_plant VARCHAR(20), timeline_asper_wkord DATE NULL, timeline_tentative DATE NULL,
  electrical_work_aafs_memo_no VARCHAR(100), electrical_work_aafs_memo_dt DATE NULL, electrical_work_aafs_amt DOUBLE NULL,
  tender_called_electrical VARCHAR(20), tender_finalized_electrical VARCHAR(20), tender_finalized_call_electrical INT NULL,
  tender_no_electrical VARCHAR(100), tender_dt_electrical DATE NULL, tender_amt_electrical DOUBLE NULL,
  no_of_participants_electrical INT NULL, L1_bidder_nm_electrical VARCHAR(200),
  wkord_issued_electrical VARCHAR(20), wkord_no_electrical VARCHAR(100), wkord_dt_electrical DATE NULL, wkord_amt_electrical DOUBLE NULL,
  timeline_asper_wkord_electrical DATE NULL, timeline_tentative_electrical DATE NULL,
  agncy_nm_civil VARCHAR(200), agncy_nm_electrical VARCHAR(200), implementing_authority VARCHAR(100), remarks TEXT,
  ins_dt DATETIME
);

CREATE TABLE IF NOT EXISTS freshwasteplant_component_master (
  component_type VARCHAR(100) NOT NULL,
  component_cd VARCHAR(10) NOT NULL,
  component_nm VARCHAR(200) NOT NULL,
  unit VARCHAR(20),
  PRIMARY KEY (component_type, component_cd)
);

-- isopening: 'Y' total target, 'N' weekly target awaiting its achievement, 'A' achieved.
CREATE TABLE IF NOT EXISTS freshwasteplant_tartet_achivement (
  slno VARCHAR(10) NOT NULL PRIMARY KEY,
  slno_plantno VARCHAR(10) NOT NULL,
  component_type VARCHAR(100), component_cd VARCHAR(10), component_nm VARCHAR(200), unit VARCHAR(20) NULL,
  target_aspertender DOUBLE NULL, achievement_sofar DOUBLE NULL, achievement_cumulative DOUBLE NULL,
  set_dt DATE NULL, target_dt DATE NULL, target_7days DOUBLE NULL,
  achievement_7days DOUBLE NULL, achievement_dt DATE NULL,
  isopening CHAR(1),
  ins_dt DATETIME, upd_dt DATETIME NULL
);

-- Legacy-waste dumpsites, filled outside this site. The pages read it by position (select *),
-- so the column order is fixed; the cN columns hold places the code never reads.
CREATE TABLE IF NOT EXISTS scaleup_plan_legacywst_master (
  slno INT NOT NULL PRIMARY KEY,
  ulb_code VARCHAR(10), ulb_name VARCHAR(100), dumpsite_name VARCHAR(200), c4 VARCHAR(100) NULL,
  area_dumpsite DOUBLE NULL,
  c6 VARCHAR(100) NULL, c7 VARCHAR(100) NULL, c8 VARCHAR(100) NULL, c9 VARCHAR(100) NULL, c10 VARCHAR(100) NULL,
  c11 VARCHAR(100) NULL, c12 VARCHAR(100) NULL, c13 VARCHAR(100) NULL, c14 VARCHAR(100) NULL, c15 VARCHAR(100) NULL,
  c16 VARCHAR(100) NULL, c17 VARCHAR(100) NULL, c18 VARCHAR(100) NULL, c19 VARCHAR(100) NULL, c20 VARCHAR(100) NULL,
  c21 VARCHAR(100) NULL, c22 VARCHAR(100) NULL, c23 VARCHAR(100) NULL, c24 VARCHAR(100) NULL, c25 VARCHAR(100) NULL,
  c26 VARCHAR(100) NULL, c27 VARCHAR(100) NULL, c28 VARCHAR(100) NULL, c29 VARCHAR(100) NULL, c30 VARCHAR(100) NULL,
  c31 VARCHAR(100) NULL, c32 VARCHAR(100) NULL, c33 VARCHAR(100) NULL, c34 VARCHAR(100) NULL, c35 VARCHAR(100) NULL,
  c36 VARCHAR(100) NULL, c37 VARCHAR(100) NULL, c38 VARCHAR(100) NULL,
  agency VARCHAR(200) NULL,
  estm_qnty_tobe_processed DOUBLE NULL,
  estm_qnty_tobe_processed_perday DOUBLE NULL,
  qntyprocdtilldt DOUBLE NULL,
  trgywklyrdfdisposal DOUBLE NULL,
  trgt_dt_tender DATE NULL,
  trgt_dt_extended DATE NULL,
  c46 VARCHAR(100) NULL,
  actual_dt_completion DATE NULL,
  c48 VARCHAR(100) NULL, c49 VARCHAR(100) NULL
);

-- The dumpsites' daily processing, filled outside this site; read by position as well.
CREATE TABLE IF NOT EXISTS scaleup_plan_legacywst_dtl (
  slno INT NOT NULL PRIMARY KEY,
  ulb_code VARCHAR(10), ulb_name VARCHAR(100), dumpsite_name VARCHAR(200),
  remarks VARCHAR(500) NULL,
  date_ref_challan DATE NULL,
  c6 VARCHAR(100) NULL,
  qnty_tobe_processed_daily DOUBLE NULL,
  weighment VARCHAR(100) NULL,
  qnty_prcd_ontheday_inert DOUBLE NULL,
  c10 VARCHAR(100) NULL, c11 VARCHAR(100) NULL, c12 VARCHAR(100) NULL, c13 VARCHAR(100) NULL, c14 VARCHAR(100) NULL,
  qnty_disposd_ontheday_inert DOUBLE NULL,
  qnty_disposd_ontheday_goodearth DOUBLE NULL,
  qnty_disposd_ontheday_rdf DOUBLE NULL,
  qnty_disposd_ontheday_moisture DOUBLE NULL,
  qnty_disposd_ontheday_total DOUBLE NULL,
  c20 VARCHAR(100) NULL, c21 VARCHAR(100) NULL,
  qnty_tobe_disposed_daily DOUBLE NULL
);

-- Pathashree road works, filled outside this site; pathashreeschemebenefited updates the
-- benefit figures.
CREATE TABLE IF NOT EXISTS pathashree_works (
  slno INT NOT NULL PRIMARY KEY,
  ulb_code VARCHAR(10), ulb_name VARCHAR(100),
  district VARCHAR(100), asmbly VARCHAR(100), ulb_pathashree VARCHAR(100), ward_no VARCHAR(10),
  wk_name VARCHAR(300), ref_no VARCHAR(100), impl_agency VARCHAR(200), type_wrk VARCHAR(100), type_rd VARCHAR(100),
  exe_bt DOUBLE NULL, exe_cc DOUBLE NULL, exe_pl DOUBLE NULL, exe_total DOUBLE NULL,
  hh_benefited INT NULL, pop_benefited INT NULL, area_benefited INT NULL,
  upd_dt DATETIME NULL
);

INSERT IGNORE INTO ulb_master (ulb_code, ulb_name) VALUES
  ('101', 'Bally'), ('102', 'Barasat'), ('103', 'Howrah');

INSERT IGNORE INTO freshwasteplant_component_master (component_type, component_cd, component_nm, unit) VALUES
  ('Civil Works', '1', 'Composting shed', 'Sq.m'),
  ('Civil Works', '2', 'Boundary wall', 'Rmt'),
  ('Machinery', '3', 'Shredder', 'Nos'),
  ('Machinery', '4', 'Trommel screen', 'Nos');

INSERT IGNORE INTO user_master (user_id, password, name, role) VALUES
  ('admin', SHA2('admin@123', 256), 'Administrator', 'Administrator'),
  ('bally', SHA2('bally@123', 256), 'Bally', 'ULB'),
  ('brivelor', SHA2('brivelor@123', 256), 'BRIVELOR Administrator', 'BRIVELOR Administrator'),
  ('pathashree', SHA2('pathashree@123', 256), 'PATHASHREE Administrator', 'PATHASHREE Administrator');
