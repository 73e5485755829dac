-- The site's SQLite database (see README): created by run.sh from this file when it is missing.

-- Back-office accounts. AdminLevel: 0 admin, 1 shareholder, 2 general agent, 3 agent, 4 member.
-- class_id places the account in the tree: it is a prefix of the class_id of every account below it.
CREATE TABLE ManageUser (AdminId TEXT PRIMARY KEY, AdminPassword TEXT, AdminName TEXT, AdminLevel INTEGER,
  AdminHelper INTEGER DEFAULT 0, CoNo TEXT, class_id TEXT, ChipList INTEGER DEFAULT 0, ParentId TEXT);
INSERT INTO ManageUser (AdminId, AdminPassword, AdminName, AdminLevel, AdminHelper, CoNo, class_id, ChipList)
  VALUES ('admin', 'admin', '管理员', 0, 0, '1', '0001', 0);

-- The draws of the 49-ball game: set up by WebAwardDateSetup, the balls and traits by SystemItemClass.
CREATE TABLE TmNoDate (SysId INTEGER PRIMARY KEY AUTOINCREMENT, tmwinno TEXT, tmwindate TEXT, tmwinName TEXT,
  tmwinmemo TEXT, tmwinstart TEXT, tmwinzmend TEXT, tmwinend TEXT, CoNo TEXT, TmDate TEXT, Manageid TEXT,
  ManageName TEXT, WinState INTEGER DEFAULT 0, ManageDate TEXT, TmZma INTEGER, TmZmb INTEGER, TmZmc INTEGER,
  TmZmd INTEGER, TmZme INTEGER, TmZmf INTEGER, TmZm INTEGER, TmZmSum INTEGER, TmZmDa TEXT, TmZmXa TEXT,
  TmZmHeda TEXT, TmZmSumda TEXT, TmZmSumxa TEXT);
-- Each company's current draw: its newest one.
CREATE VIEW TmNoWin AS SELECT * FROM TmNoDate d WHERE SysId = (SELECT max(SysId) FROM TmNoDate WHERE CoNo = d.CoNo);

-- Bets of each game, their settlement rows (each level's share) and the archives of deleted periods.

CREATE TABLE tmWin (sysid INTEGER PRIMARY KEY AUTOINCREMENT, tmDateNo TEXT, TmTypeId TEXT, tmnouser INTEGER, tmno TEXT, tmnoValue TEXT, tmnoMemo TEXT, tmje REAL, TmTypePl REAL, TmTypePla REAL, TmTypeFs REAL, UserId TEXT, userDate TEXT, ManageId TEXT, ManageDate TEXT, ManageOver INTEGER, ManageDelete INTEGER, CoNo TEXT, IpAddress TEXT, validate TEXT, randomNo TEXT, RateMoney REAL, UserLevel INTEGER, PercentNumD REAL, PercentNumC REAL, PercentNumB REAL, PercentNumA REAL);
CREATE TABLE tmWinManage (sysid INTEGER PRIMARY KEY AUTOINCREMENT, tmSysNo INTEGER, tmDateNo TEXT, tmDate TEXT, TmClassId TEXT, TmClassName TEXT, TmTypeId TEXT, TmTypeName TEXT, tmnouser INTEGER, tmno TEXT, tmnoMemo TEXT, tmje REAL, TmTypePl REAL, TmTypeFs REAL, TmTypeFsA REAL, TmTypeFsB REAL, TmTypeFsC REAL, TmTypeFsD REAL, tmwin INTEGER, tmwinje REAL, tmjesum REAL, tmfsje REAL, tmwinjeA REAL, tmwinjeB REAL, tmwinjeC REAL, tmwinjeD REAL, tmfsjeA REAL, tmfsjeB REAL, tmfsjeC REAL, tmfsjeD REAL, PercentNum REAL, PercentNumA REAL, PercentNumB REAL, PercentNumC REAL, TmjePercentA REAL, TmjePercentB REAL, TmjePercentC REAL, TmjePercentD REAL, UserId TEXT, userDate TEXT, ManageId TEXT, ManageDate TEXT, ManageOver INTEGER, UserLevel INTEGER, CoNo TEXT, AdminIdA TEXT, AdminIdB TEXT, AdminIdC TEXT, ChipSupplement INTEGER);
CREATE TABLE TmChipCopy (sysid INTEGER PRIMARY KEY AUTOINCREMENT, tmSysNo INTEGER, tmDateNo TEXT, TmTypeId TEXT, tmnouser INTEGER, tmno TEXT, tmnoValue TEXT, tmnoMemo TEXT, tmje REAL, TmTypePl REAL, TmTypePla REAL, TmTypeFs REAL, UserId TEXT, userDate TEXT, ManageId TEXT, ManageDate TEXT, ManageOver INTEGER, ManageDelete INTEGER, CoNo TEXT, IpAddress TEXT, validate TEXT, randomNo TEXT, RateMoney REAL, UserLevel INTEGER, PercentNumD REAL, PercentNumC REAL, PercentNumB REAL, PercentNumA REAL);
CREATE TABLE d3Win (sysid INTEGER PRIMARY KEY AUTOINCREMENT, tmDateNo TEXT, TmTypeId TEXT, tmnouser INTEGER, tmno TEXT, tmnoValue TEXT, tmnoMemo TEXT, tmje REAL, TmTypePl REAL, TmTypePla REAL, TmTypeFs REAL, UserId TEXT, userDate TEXT, ManageId TEXT, ManageDate TEXT, ManageOver INTEGER, ManageDelete INTEGER, CoNo TEXT, IpAddress TEXT, validate TEXT, randomNo TEXT, RateMoney REAL, UserLevel INTEGER, PercentNumD REAL, PercentNumC REAL, PercentNumB REAL, PercentNumA REAL);
CREATE TABLE d3WinManage (sysid INTEGER PRIMARY KEY AUTOINCREMENT, tmSysNo INTEGER, tmDateNo TEXT, tmDate TEXT, TmClassId TEXT, TmClassName TEXT, TmTypeId TEXT, TmTypeName TEXT, tmnouser INTEGER, tmno TEXT, tmnoMemo TEXT, tmje REAL, TmTypePl REAL, TmTypeFs REAL, TmTypeFsA REAL, TmTypeFsB REAL, TmTypeFsC REAL, TmTypeFsD REAL, tmwin INTEGER, tmwinje REAL, tmjesum REAL, tmfsje REAL, tmwinjeA REAL, tmwinjeB REAL, tmwinjeC REAL, tmwinjeD REAL, tmfsjeA REAL, tmfsjeB REAL, tmfsjeC REAL, tmfsjeD REAL, PercentNum REAL, PercentNumA REAL, PercentNumB REAL, PercentNumC REAL, TmjePercentA REAL, TmjePercentB REAL, TmjePercentC REAL, TmjePercentD REAL, UserId TEXT, userDate TEXT, ManageId TEXT, ManageDate TEXT, ManageOver INTEGER, UserLevel INTEGER, CoNo TEXT, AdminIdA TEXT, AdminIdB TEXT, AdminIdC TEXT, ChipSupplement INTEGER);
CREATE TABLE D3ChipCopy (sysid INTEGER PRIMARY KEY AUTOINCREMENT, tmSysNo INTEGER, tmDateNo TEXT, TmTypeId TEXT, tmnouser INTEGER, tmno TEXT, tmnoValue TEXT, tmnoMemo TEXT, tmje REAL, TmTypePl REAL, TmTypePla REAL, TmTypeFs REAL, UserId TEXT, userDate TEXT, ManageId TEXT, ManageDate TEXT, ManageOver INTEGER, ManageDelete INTEGER, CoNo TEXT, IpAddress TEXT, validate TEXT, randomNo TEXT, RateMoney REAL, UserLevel INTEGER, PercentNumD REAL, PercentNumC REAL, PercentNumB REAL, PercentNumA REAL);
CREATE TABLE p3Win (sysid INTEGER PRIMARY KEY AUTOINCREMENT, tmDateNo TEXT, TmTypeId TEXT, tmnouser INTEGER, tmno TEXT, tmnoValue TEXT, tmnoMemo TEXT, tmje REAL, TmTypePl REAL, TmTypePla REAL, TmTypeFs REAL, UserId TEXT, userDate TEXT, ManageId TEXT, ManageDate TEXT, ManageOver INTEGER, ManageDelete INTEGER, CoNo TEXT, IpAddress TEXT, validate TEXT, randomNo TEXT, RateMoney REAL, UserLevel INTEGER, PercentNumD REAL, PercentNumC REAL, PercentNumB REAL, PercentNumA REAL);
CREATE TABLE p3WinManage (sysid INTEGER PRIMARY KEY AUTOINCREMENT, tmSysNo INTEGER, tmDateNo TEXT, tmDate TEXT, TmClassId TEXT, TmClassName TEXT, TmTypeId TEXT, TmTypeName TEXT, tmnouser INTEGER, tmno TEXT, tmnoMemo TEXT, tmje REAL, TmTypePl REAL, TmTypeFs REAL, TmTypeFsA REAL, TmTypeFsB REAL, TmTypeFsC REAL, TmTypeFsD REAL, tmwin INTEGER, tmwinje REAL, tmjesum REAL, tmfsje REAL, tmwinjeA REAL, tmwinjeB REAL, tmwinjeC REAL, tmwinjeD REAL, tmfsjeA REAL, tmfsjeB REAL, tmfsjeC REAL, tmfsjeD REAL, PercentNum REAL, PercentNumA REAL, PercentNumB REAL, PercentNumC REAL, TmjePercentA REAL, TmjePercentB REAL, TmjePercentC REAL, TmjePercentD REAL, UserId TEXT, userDate TEXT, ManageId TEXT, ManageDate TEXT, ManageOver INTEGER, UserLevel INTEGER, CoNo TEXT, AdminIdA TEXT, AdminIdB TEXT, AdminIdC TEXT, ChipSupplement INTEGER);
CREATE TABLE P3ChipCopy (sysid INTEGER PRIMARY KEY AUTOINCREMENT, tmSysNo INTEGER, tmDateNo TEXT, TmTypeId TEXT, tmnouser INTEGER, tmno TEXT, tmnoValue TEXT, tmnoMemo TEXT, tmje REAL, TmTypePl REAL, TmTypePla REAL, TmTypeFs REAL, UserId TEXT, userDate TEXT, ManageId TEXT, ManageDate TEXT, ManageOver INTEGER, ManageDelete INTEGER, CoNo TEXT, IpAddress TEXT, validate TEXT, randomNo TEXT, RateMoney REAL, UserLevel INTEGER, PercentNumD REAL, PercentNumC REAL, PercentNumB REAL, PercentNumA REAL);

-- Settlement rows of the three games; ChipType 0 tm, 1 d3, 2 p3. AdminId is the bet's member.
CREATE VIEW v_zhwinmanage AS
  SELECT m.*, m.UserId AS AdminId, u.AdminName AS username, u.class_id AS class_id, 0 AS ChipType FROM tmWinManage m JOIN ManageUser u ON u.AdminId = m.UserId
  UNION ALL SELECT m.*, m.UserId AS AdminId, u.AdminName AS username, u.class_id AS class_id, 1 AS ChipType FROM d3WinManage m JOIN ManageUser u ON u.AdminId = m.UserId
  UNION ALL SELECT m.*, m.UserId AS AdminId, u.AdminName AS username, u.class_id AS class_id, 2 AS ChipType FROM p3WinManage m JOIN ManageUser u ON u.AdminId = m.UserId;

-- A level's view of the settlement rows: UserId is the account of that level's row (A shareholder,
-- B general agent, C agent, D member), Adminid the account above it, and the amounts are that level's share.
CREATE VIEW V_ZhWinManageSum_SpuerA AS SELECT v.CoNo, v.tmDate, v.ChipType, v.ChipSupplement, u.ParentId AS Adminid,
  a.AdminName AS Adminname, v.AdminIdA AS UserId, u.AdminName AS username, u.class_id AS class_id, 1 AS tmnumber, v.tmje,
  v.tmwinjeA AS tmwinje, v.tmwinjeA - v.tmfsjeA AS tmjesum, v.tmfsjeA AS tmfsje, v.PercentNumA AS PercentNum, v.TmjePercentA AS TmjePercent
  FROM v_zhwinmanage v JOIN ManageUser u ON u.AdminId = v.AdminIdA JOIN ManageUser a ON a.AdminId = u.ParentId;
CREATE VIEW V_ZhWinManageSum_SpuerB AS SELECT v.CoNo, v.tmDate, v.ChipType, v.ChipSupplement, u.ParentId AS Adminid,
  a.AdminName AS Adminname, v.AdminIdB AS UserId, u.AdminName AS username, u.class_id AS class_id, 1 AS tmnumber, v.tmje,
  v.tmwinjeB AS tmwinje, v.tmwinjeB - v.tmfsjeB AS tmjesum, v.tmfsjeB AS tmfsje, v.PercentNumB AS PercentNum, v.TmjePercentB AS TmjePercent
  FROM v_zhwinmanage v JOIN ManageUser u ON u.AdminId = v.AdminIdB JOIN ManageUser a ON a.AdminId = u.ParentId;
CREATE VIEW V_ZhWinManageSum_SpuerC AS SELECT v.CoNo, v.tmDate, v.ChipType, v.ChipSupplement, u.ParentId AS Adminid,
  a.AdminName AS Adminname, v.AdminIdC AS UserId, u.AdminName AS username, u.class_id AS class_id, 1 AS tmnumber, v.tmje,
  v.tmwinjeC AS tmwinje, v.tmwinjeC - v.tmfsjeC AS tmjesum, v.tmfsjeC AS tmfsje, v.PercentNumC AS PercentNum, v.TmjePercentC AS TmjePercent
  FROM v_zhwinmanage v JOIN ManageUser u ON u.AdminId = v.AdminIdC JOIN ManageUser a ON a.AdminId = u.ParentId;
CREATE VIEW V_ZhWinManageSum_SpuerD AS SELECT v.CoNo, v.tmDate, v.ChipType, v.ChipSupplement, u.ParentId AS Adminid,
  a.AdminName AS Adminname, v.UserId AS UserId, u.AdminName AS username, u.class_id AS class_id, 1 AS tmnumber, v.tmje,
  v.tmwinjeD AS tmwinje, v.tmwinjeD - v.tmfsjeD AS tmjesum, v.tmfsjeD AS tmfsje, v.PercentNum AS PercentNum, v.TmjePercentD AS TmjePercent
  FROM v_zhwinmanage v JOIN ManageUser u ON u.AdminId = v.UserId JOIN ManageUser a ON a.AdminId = u.ParentId;
-- Today's rows of each level's view.
CREATE VIEW V_ZhWinSum_SuperA AS SELECT CoNo, ChipType, Adminid, Adminname, UserId, username, class_id, tmnumber, tmje,
  tmwinje, tmjesum, tmfsje, PercentNum, TmjePercent FROM V_ZhWinManageSum_SpuerA WHERE date(tmDate) = date('now', 'localtime');
CREATE VIEW V_ZhWinSum_SuperB AS SELECT CoNo, ChipType, Adminid, Adminname, UserId, username, class_id, tmnumber, tmje,
  tmwinje, tmjesum, tmfsje, PercentNum, TmjePercent FROM V_ZhWinManageSum_SpuerB WHERE date(tmDate) = date('now', 'localtime');
CREATE VIEW V_ZhWinSum_SuperC AS SELECT CoNo, ChipType, Adminid, Adminname, UserId, username, class_id, tmnumber, tmje,
  tmwinje, tmjesum, tmfsje, PercentNum, TmjePercent FROM V_ZhWinManageSum_SpuerC WHERE date(tmDate) = date('now', 'localtime');
CREATE VIEW V_ZhWinSum_SuperD AS SELECT CoNo, ChipType, Adminid, Adminname, UserId, username, class_id, tmnumber, tmje,
  tmwinje, tmjesum, tmfsje, PercentNum, TmjePercent FROM V_ZhWinManageSum_SpuerD WHERE date(tmDate) = date('now', 'localtime');
-- The administrator's view of one game's periods. Its list and delete take a period of the whole company,
-- so the account columns that the list groups by are the company's: one row a period.
CREATE VIEW V_TmWinManageSum_SpuerA AS SELECT v.CoNo, v.tmDateNo, v.tmDate AS TmDate, v.CoNo AS Adminname,
  v.CoNo AS UserId, v.CoNo AS username, 1 AS tmnumber, v.tmje, v.tmwinjeA AS tmwinje, v.tmwinjeA - v.tmfsjeA AS tmjesum,
  v.tmfsjeA AS tmfsje, v.PercentNumA AS PercentNum, v.TmjePercentA AS TmjePercent
  FROM v_zhwinmanage v WHERE v.ChipType = 0;
CREATE VIEW V_D3WinManageSum_SpuerA AS SELECT v.CoNo, v.tmDateNo, v.tmDate AS TmDate, v.CoNo AS Adminname,
  v.CoNo AS UserId, v.CoNo AS username, 1 AS tmnumber, v.tmje, v.tmwinjeA AS tmwinje, v.tmwinjeA - v.tmfsjeA AS tmjesum,
  v.tmfsjeA AS tmfsje, v.PercentNumA AS PercentNum, v.TmjePercentA AS TmjePercent
  FROM v_zhwinmanage v WHERE v.ChipType = 1;
CREATE VIEW V_P3WinManageSum_SpuerA AS SELECT v.CoNo, v.tmDateNo, v.tmDate AS TmDate, v.CoNo AS Adminname,
  v.CoNo AS UserId, v.CoNo AS username, 1 AS tmnumber, v.tmje, v.tmwinjeA AS tmwinje, v.tmwinjeA - v.tmfsjeA AS tmjesum,
  v.tmfsjeA AS tmfsje, v.PercentNumA AS PercentNum, v.TmjePercentA AS TmjePercent
  FROM v_zhwinmanage v WHERE v.ChipType = 2;
