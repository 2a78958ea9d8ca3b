-- Meeting module: seed rows (load after schema.sql).
-- Load with: mysql --default-character-set=utf8mb4 < db/seed.sql
-- No meets/meeting rows: the pages create them. No sheetno rows: counters start on first use.

-- departments
INSERT INTO hj.dept_cost (dept_no, ke_name) VALUES
    ('0101', '行政部'),
    ('0102', '信息部'),
    ('0103', '生产部'),
    ('2112', '财务部');

-- staff (孙七 has no e-mail address)
INSERT INTO james.userinfo (emp_no, emp_name, dept_no, email) VALUES
    ('10001', '张三', '0101', 'zhangsan@example.com'),
    ('10002', '李四', '0101', 'lisi@example.com'),
    ('10003', '王五', '0102', 'wangwu@example.com'),
    ('10004', '赵六', '0103', 'zhaoliu@example.com'),
    ('10005', '孙七', '0102', NULL),
    ('02705', '周八', '2112', 'zhouba@example.com');

INSERT INTO ldmis2000.a01 (A0190, A0101, pydm) VALUES
    ('10001', '张三', 'zs'),
    ('10002', '李四', 'ls'),
    ('10003', '王五', 'ww'),
    ('10004', '赵六', 'zl'),
    ('10005', '孙七', 'sq'),
    ('02705', '周八', 'zb');

-- managers (presider lookup; approvers of the flow sheet below)
INSERT INTO hj.fwmanager (emp_no, emp_name, dept_name, mng_rank) VALUES
    ('10002', '李四', '行政部', '15'),
    ('10003', '王五', '信息部', '15'),
    ('10004', '赵六', '生产部', '15');

-- one flow type: at most 3 attachments of at most 4 M each
INSERT INTO hj.flow_type (flow_no, flow_name, attach_seq, attach_size) VALUES
    ('Q1', '签呈', 3, 4);

-- one flow sheet Q1-2112-084555.
-- Previews/flwattach split their decrypted parameter as flow = [0,2), dept = [2,6),
-- sheet = [6,12) (flwattach: emp = [18,23)), so
--   Previews.aspx?a=EncryptURL("Q12112084555")
--   flwattach.aspx?a=EncryptURL("Q1211208455502000202705")&b=3  (its built-in test value; emp 02705)
-- both open this sheet.
INSERT INTO hj.fw2m (flow_no, dept_no, sheet_no) VALUES
    ('Q1', '2112', '084555');

-- approval history: run_seq 1 is the submitter (state 1, not shown as a note; name from a01),
-- later steps are managers (name from fwmanager): 2 = 同意, 3 = 不同意.
INSERT INTO hj.fw2d (flow_no, dept_no, sheet_no, run_seq, emp_no, state_no, chk_date, notes) VALUES
    ('Q1', '2112', '084555', 1, '02705', '1', '2026-12-01 09:00:00', '申请购买会议室投影仪一台，请审批。'),
    ('Q1', '2112', '084555', 2, '10002', '2', '2026-12-01 14:30:00', '同意，请信息部确认型号。'),
    ('Q1', '2112', '084555', 3, '10003', '3', '2026-12-02 10:15:00', '现有设备可以维修，暂不同意采购。');

-- approval route of the same sheet
INSERT INTO hj.flow (flow_no, dept_no, sheet_no, run_seq, emp_no, state_no) VALUES
    ('Q1', '2112', '084555', 1, '02705', '1'),
    ('Q1', '2112', '084555', 2, '10002', '2'),
    ('Q1', '2112', '084555', 3, '10003', '3');
