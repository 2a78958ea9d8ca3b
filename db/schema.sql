-- Meeting module: MariaDB schema (stand-in for the SQL Server databases the code names).
-- Load with: mysql --default-character-set=utf8mb4 < db/schema.sql
-- The server runs with lower_case_table_names=1 (the code says both DEPT_COST and dept_cost).
-- Columns are the ones the pages, Query classes and flow gateways read and write.
-- NOT NULL marks what AutoValidator must report when a form leaves it empty: the id and
-- detail-key columns, meets.meet_name, meeting.date_meeting, meetinglog.content,
-- meetingprogress.progress. No primary or unique keys except the sheet-number counter's and
-- flow_attach's (one row per item of a sheet).

CREATE DATABASE IF NOT EXISTS hs CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE DATABASE IF NOT EXISTS hj CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE DATABASE IF NOT EXISTS james CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE DATABASE IF NOT EXISTS ldmis2000 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;

-- ---------------------------------------------------------------- hs (meetings)

-- meeting types (Meetss, Emeetdel, Eqmeets)
CREATE TABLE IF NOT EXISTS hs.meets (
    meet_id    varchar(20)  NOT NULL,
    meet_name  varchar(100) NOT NULL,
    meet_py    varchar(100),
    presider   varchar(50),
    periods    varchar(50),
    grade      varchar(20),
    hold       varchar(50),
    place      varchar(100),
    emp_apply  varchar(50),
    date_apply datetime,
    remark     varchar(500)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- standing attendees of a meeting type (emp_type 1 = staff, 2 = guest)
CREATE TABLE IF NOT EXISTS hs.meetemp (
    meet_id   varchar(20) NOT NULL,
    emp_type  varchar(10),
    emp_no    varchar(20) NOT NULL,
    emp_name  varchar(50),
    dept_name varchar(50)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- arranged meetings (Emeeting, Emeetingarrange, Eqmeeting, ...)
CREATE TABLE IF NOT EXISTS hs.meeting (
    meeting_id   varchar(20)  NOT NULL,
    meet_id      varchar(20)  NOT NULL,
    meet_name    varchar(100),
    meet_py      varchar(100),
    presider     varchar(50),
    periods      varchar(50),
    grade        varchar(20),
    hold         varchar(50),
    place        varchar(100),
    emp_apply    varchar(50),
    date_apply   datetime,
    date_meeting datetime     NOT NULL,
    date_end     datetime,
    emp_entry    varchar(50),
    remark       varchar(500)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- attendees of an arranged meeting
CREATE TABLE IF NOT EXISTS hs.meetingemp (
    meeting_id varchar(20)  NOT NULL,
    emp_type   varchar(10),
    emp_no     varchar(20)  NOT NULL,
    emp_name   varchar(50),
    dept_name  varchar(50),
    post       varchar(50),
    rpt_file   varchar(255)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- minutes: one row per item (hasten 1 = 是 / 0 = 否)
CREATE TABLE IF NOT EXISTS hs.meetinglog (
    meeting_id varchar(20)  NOT NULL,
    item_no    int          NOT NULL,
    content    varchar(500) NOT NULL,
    emp_no     varchar(20),
    emp_name   varchar(50),
    dept_no    varchar(20),
    dept_name  varchar(50),
    hasten     varchar(10)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- progress on a minute item
CREATE TABLE IF NOT EXISTS hs.meetingprogress (
    meeting_id varchar(20)  NOT NULL,
    item_no    int          NOT NULL,
    seq_no     int          NOT NULL,
    progress   varchar(500) NOT NULL,
    emp_no     varchar(20),
    emp_name   varchar(50)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- sheet-number counters of SheetNo.getSheetNo (stand-in framework)
CREATE TABLE IF NOT EXISTS hs.sheetno (
    sheet_name varchar(50) NOT NULL,
    dept_no    varchar(20) NOT NULL,
    last_no    int         NOT NULL DEFAULT 0,
    PRIMARY KEY (sheet_name, dept_no)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- hj (departments, managers, flow sheets)

CREATE TABLE IF NOT EXISTS hj.dept_cost (
    dept_no varchar(20) NOT NULL,
    ke_name varchar(50)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS hj.fwmanager (
    emp_no    varchar(20) NOT NULL,
    emp_name  varchar(50),
    dept_name varchar(50),
    mng_rank  varchar(10)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- flow types: how many attachments a sheet may carry and their size (M)
CREATE TABLE IF NOT EXISTS hj.flow_type (
    flow_no     varchar(20) NOT NULL,
    flow_name   varchar(50),
    attach_seq  int,
    attach_size int
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- attachments of a flow sheet (flwattach)
CREATE TABLE IF NOT EXISTS hj.flow_attach (
    flow_no        varchar(20)  NOT NULL,
    dept_no        varchar(20)  NOT NULL,
    sheet_no       varchar(20)  NOT NULL,
    item_no        int          NOT NULL,
    files_path     varchar(255),
    files_name     varchar(255),
    files_name_old varchar(255),
    files_size     varchar(20),
    emp_upload     varchar(20),
    date_upload    datetime,
    state_no       varchar(10),
    -- one row per item of a sheet: flwattach numbers, deletes and confirms attachments by it
    PRIMARY KEY (flow_no, dept_no, sheet_no, item_no)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- flow sheet masters
CREATE TABLE IF NOT EXISTS hj.fw2m (
    flow_no  varchar(20) NOT NULL,
    dept_no  varchar(20) NOT NULL,
    sheet_no varchar(20) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- approval history of a sheet: state_no 1 submitted, 2 agreed, 3 refused.
-- No emp_name column: Previews adds one to a copy of these rows.
CREATE TABLE IF NOT EXISTS hj.fw2d (
    flow_no  varchar(20)  NOT NULL,
    dept_no  varchar(20)  NOT NULL,
    sheet_no varchar(20)  NOT NULL,
    run_seq  int          NOT NULL,
    emp_no   varchar(20)  NOT NULL,
    state_no varchar(10),
    chk_date datetime,
    notes    varchar(500)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- approval route of a sheet (flow.GetFlowList): state_no 0 waiting, 1 submitted,
-- 2 agreed, 3 refused. No emp_name column: Previews adds one to the result.
CREATE TABLE IF NOT EXISTS hj.flow (
    flow_no  varchar(20) NOT NULL,
    dept_no  varchar(20) NOT NULL,
    sheet_no varchar(20) NOT NULL,
    run_seq  int         NOT NULL,
    emp_no   varchar(20) NOT NULL,
    state_no varchar(10)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- ldmis2000 (personnel)

-- A0190 = staff number, A0101 = name (not emp_name: queries join userinfo and filter on an
-- unqualified emp_name), pydm = pinyin initials
CREATE TABLE IF NOT EXISTS ldmis2000.a01 (
    A0190 varchar(20) NOT NULL,
    A0101 varchar(50),
    pydm  varchar(20)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- the columns Query/TBitemholder names (that class needs FULL OUTER JOIN: it cannot run on MariaDB)
CREATE TABLE IF NOT EXISTS ldmis2000.form1 (
    text1    varchar(100),
    text2    varchar(100),
    text3    varchar(100),
    text4    varchar(100),
    text5    varchar(100),
    text6    varchar(100),
    text7    varchar(100),
    text8    varchar(100),
    text9    varchar(100),
    text10   varchar(100),
    text11   varchar(100),
    text12   varchar(100),
    text13   varchar(100),
    text14   varchar(100),
    text30   varchar(100),
    text32   varchar(100),
    oc_state varchar(10),
    del_date datetime,
    mng_rank varchar(10)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- james (users)

CREATE TABLE IF NOT EXISTS james.userinfo (
    emp_no   varchar(20) NOT NULL,
    emp_name varchar(50),
    dept_no  varchar(20),
    email    varchar(100)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
