/*
 * Manages the attachments of one flow sheet inside a popup. The first request decodes the
 * encrypted parameters, empties the user's temp folder, and loads the stored flow_attach rows and
 * the flow_type limits into view state. An upload goes to a per-employee temp folder and becomes a
 * dtFile row with state_no 1. Deleting removes the file from both folders and removes the database
 * row. Saving inserts the state_no 1 rows into flow_attach, moves their files to the final folder
 * and submits the grandparent page. BreakParam rebuilds flow, dept, sheet and emp on every
 * request, because only view state and hidden fields survive a postback.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Sysmis.Common.Utility;
using Sysmis.Data;
using Sysmis.Factory.BLL;
namespace Meeting.Tools
{
    public partial class flwattach : System.Web.UI.Page
    {
        /// <summary>
        /// Root of the final attachment storage; saved files end up under rootDir + flow\dept\.
        /// </summary>
        string rootDir = iPath.GetiPath("pathAttach");
        /// <summary>
        /// An upload waits here, in a subfolder named after emp, until IBupload_Click moves it.
        /// </summary>
        string tempDir = iPath.GetiPath("pathAttach") + @"TEMP\";
        /// <summary>
        /// HiddenBtn_Click replaces this before CheckFile runs, using attach_size megabytes from
        /// flow_type; for example 2 gives 2097152 bytes.
        /// </summary>
        int fileSize = 1024 * 1024 * 4; //默认4M

        /// <summary>
        /// BreakParam fills these from the decrypted parameter string on every request, since
        /// instance fields are lost between postbacks.
        /// </summary>
        private string files_path, flow, dept, sheet, emp;
        /// <summary>
        /// BreakParam sets this from HDfilecount, and HiddenBtn_Click then replaces it with
        /// attach_seq before the count check.
        /// </summary>
        int filecount = 0;

        /// <summary>
        /// Holds the sheet's attachment rows, both those loaded from flow_attach and new uploads
        /// (state_no 1), kept in view state across postbacks.
        /// </summary>
        public DataTable dtFile
        {
            get { return (DataTable)ViewState["dtFile"]; }
            set { ViewState["dtFile"] = value; }
        }
        public DataTable myFile
        {
            get { return (DataTable)ViewState["myFile"]; }
            set { ViewState["myFile"] = value; }
        }
        /// <summary>
        /// Holds the flow_type row for the flow; InitData writes the same view state key directly.
        /// </summary>
        public DataTable dtFwtype
        {
            get { return (DataTable)ViewState["dtFwtype"]; }
            set { ViewState["dtFwtype"] = value; }
        }

        /// <summary>
        /// On first load, InitState calls BreakParam itself before InitData needs flow. Later
        /// requests rely on the BreakParam call below to restore the fields from HDparamEn.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitState();
                InitData();
            }
            BreakParam();
            RegisterButton();
        }
        private void InitState()
        {
            if (Request["a"] != null)
            {
                // The encrypted parameters and the count are kept in hidden fields so that
                // postbacks can parse them again; b must come with a, or ToString throws.
                HDparamEn.Value = Request["a"].ToString();
                HDfilecount.Value = Request["b"].ToString();
            }
            else
            {
                //程序测试用
                HDparamEn.Value = Encrypt.EncryptURL("Q1211208455502000202705");
                HDfilecount.Value = "3";
            }

            // Parsed here because the temp folder path below needs emp before Page_Load's own
            // BreakParam call runs.
            BreakParam();

            //清理已上传文件的临时目录
            if (Directory.Exists(tempDir + emp))
            {
                // Removes files left from an earlier visit that were never saved, so new uploads
                // start from an empty folder.
                Directory.Delete(tempDir + emp, true);
            }
            GetAttachList(flow, dept, sheet);
            BindData(dtFile);
        }
        private void InitData()
        {
            string strSql = "flow_no='" + flow.Replace("'", "''") + "'";
            // The flow must have a flow_type row; with no row, the Rows[0] access below throws.
            DataTable flwType =((DBTable)new eTable("hj","flow_type")).GetDataSet(strSql);
            ViewState["dtFwtype"] = flwType;

            #region GetFlowType
            //获取流程允许上传的文件数和文件大小
           
            string attach_seq = flwType.Rows[0]["attach_seq"].ToString();
            string attach_size = flwType.Rows[0]["attach_size"].ToString();
            Label1.Text = "此单最多附件数为 " + attach_seq + " 个，单个附件不超过 " + attach_size + "M。";
            #endregion
        }
        private void GetAttachList(string flow_no, string dept_no, string sheet_no)
        {
            // Loads every stored attachment of this flow, dept and sheet, then adds a fileinfo
            // display column.
            string strWhere = "flow_no='" + flow_no.Replace("'", "''") + "' and dept_no='" + dept_no.Replace("'", "''") + "' and sheet_no='" + sheet_no.Replace("'", "''") + "'";
            DataTable dtAttachList = ((DBTable)new eTable("hj", "flow_attach")).GetDataSet(strWhere);
            DataColumn dtCol = new DataColumn("fileinfo");
            dtAttachList.Columns.Add(dtCol);
            for (int i = 0; i < dtAttachList.Rows.Count; i++)
            {
                // The size is read from disk. If the file can't be read, GetFileSize returns an
                // empty string, giving for example "a.doc []".
                string strlen = GetFileSize(dtAttachList.Rows[i]["files_path"].ToString() + dtAttachList.Rows[i]["files_name"].ToString());
                dtAttachList.Rows[i]["fileinfo"] = dtAttachList.Rows[i]["files_name_old"] + " [" + strlen + "]";
            }
            ViewState["dtFile"] = dtAttachList;
        }

        /// <summary>
        /// Runs when the hidden button posts a chosen file. The limit counts only the rows uploaded
        /// by the current emp, so other users' attachments don't count toward it.
        /// </summary>
        protected void HiddenBtn_Click(object sender, EventArgs e)
        {
            //按流程设定的附件数和文件大小检查
            filecount = Convert.ToInt32(dtFwtype.Rows[0]["attach_seq"]);
            fileSize = Convert.ToInt32(dtFwtype.Rows[0]["attach_size"]) * 1024 * 1024;
            DataView dvfile = new DataView(dtFile, "emp_upload='" + emp + "'", string.Empty, DataViewRowState.CurrentRows);

            int curcount = dvfile.Count;
            if (dvfile.Count < filecount)
            {
                // Above 1024 bytes the size is whole kilobytes by integer division, so 5000 bytes
                // gives 4K; 1024 bytes or less stays in bytes, giving for example 1024Bytes.
                string filesize = fileUp.FileContent.Length > 1024 ? (fileUp.FileContent.Length / 1024 + "K") : (fileUp.FileContent.Length + "Bytes");

                //检查上传文件的合法性
                string errMsg = CheckFile(fileUp);
                if (errMsg == String.Empty)
                {
                    //文件路径
                    string filepath = rootDir + flow + @"\" + dept + @"\";
                    string temppath = tempDir + emp + @"\";
                    if (!Directory.Exists(temppath))
                    {
                        Directory.CreateDirectory(temppath);
                    }

                    #region UploadFileInfo
                    //上传文件信息
                    object item_no_max = dtFile.Compute("max(item_no)", String.Empty);
                    int item_no = item_no_max != System.DBNull.Value ? Convert.ToInt32(item_no_max) + 1 : 1;
                    string files_name_old = fileUp.FileName;
                    // For example, sheet 000123, item 4 and a.doc give 0001234-a.doc.
                    // LinkButton1_Click rebuilds this same name to find the file.
                    string files_name = sheet + item_no + "-" + files_name_old;

                    #endregion


                    fileUp.SaveAs(temppath + files_name);

                    #region AddRow
                    AddRow(item_no, filepath, files_name, files_name_old, filesize);
                    #endregion

                    BindData(dtFile);
                }
                else
                {
                    Pages.Show(this.Page, errMsg);
                }
            }
            else
            {
                Pages.Show(this.Page, "你上传的附件数已经达到最大！");
            }
        }
        private void AddRow(int item_no, string files_path, string files_name, string files_name_old, string files_size)
        {
            // Appends an unsaved row. IBupload_Click filters on state_no 1 to find the rows still
            // to insert, and fileinfo is built the same way GetAttachList builds it.
            DataRow objRow = dtFile.NewRow();
            objRow["flow_no"] = flow;
            objRow["dept_no"] = dept;
            objRow["sheet_no"] = sheet;
            objRow["item_no"] = item_no;
            objRow["files_path"] = files_path;
            objRow["files_name"] = files_name;
            objRow["files_name_old"] = files_name_old;
            objRow["files_size"] = files_size;
            objRow["fileinfo"] = files_name_old + " [" + files_size + "]";
            objRow["emp_upload"] = emp;
            objRow["state_no"] = "1";
            dtFile.Rows.Add(objRow);
        }
        #region Other Functions
        private string GetFileSize(string filepath)
        {
            try
            {
                FileInfo fileobj = new FileInfo(filepath);
                // FileInfo.Length throws when the file is missing, and the catch turns that into
                // an empty size text.
                return fileobj.Length > 1024 ? (fileobj.Length / 1024 + "K") : (fileobj.Length + "Bytes");
            }
            catch
            {
                return String.Empty;
            }
        }
        protected void DelFile(string filepath)
        {
            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }
        }
        /// <summary>
        /// ItemIndex refers to the DataList, which BindData fills from the emp-filtered view. The
        /// same filter is applied here so the index maps back to the right row.
        /// </summary>
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
            DataListItem dl = (DataListItem)lb.Parent;
            int i = dl.ItemIndex;


            DataView dv = dtFile.DefaultView;
            dv.RowFilter = "emp_upload ='" + emp + "'";
            DataTable dt = dv.ToTable();
            DataRow dr = dt.Rows[i];

            string state_no = dr["state_no"].ToString().Trim();

            #region DelFile
            string filepath = "";
            //新上传文件
            filepath = rootDir + flow + @"/" + dept + @"/" + sheet + dr["item_no"].ToString() + "-" + dr["files_name_old"].ToString();
            DelFile(filepath);

            //新上传附件
            filepath = tempDir + emp + @"/" + sheet + dr["item_no"].ToString() + "-" + dr["files_name_old"].ToString();
            DelFile(filepath);
            #endregion

            int item_no = Convert.ToInt32(dr["item_no"].ToString().Trim());

            #region DelDB
            SortedList slItems = new SortedList();
            slItems["flow_no"] = flow;
            slItems["dept_no"] = dept;
            slItems["sheet_no"] = sheet;
            slItems["item_no"] = item_no;
            ((DBTable)new eTable("hj", "flow_attach")).Delete(slItems);
            #endregion

            string itemstr = "flow_no ='" + flow + "' and dept_no='" + dept + "' and sheet_no='" + sheet + "' and item_no ='" + item_no.ToString() + "'";
            // Delete drops an added row at once and marks any other row as deleted. AcceptChanges
            // then removes the marked rows, so the list, the count and max(item_no) no longer
            // include the row.
            dtFile.Select(itemstr)[0].Delete();
            dtFile.AcceptChanges();
            BindData(dtFile);
        }

        private void BindData(DataTable dt)
        {
            //过滤数据
            DataView dv = dt.DefaultView;
            // Shows only the current emp's rows. Because the filter is set on DefaultView, it also
            // stays on dtFile's default view.
            dv.RowFilter = "emp_upload ='" + emp + "'";
            dt = dv.ToTable();

            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    DataList1.DataSource = dt;
                    DataList1.DataBind();
                    content.Style.Add("display", "block");
                    int rows = dt.Rows.Count;
                    // With five or more rows the panel height is fixed at 104; with fewer, it
                    // takes the DataList height.
                    if (rows >= 5)
                    {
                        Pnl1.Height = 104;
                    }
                    if (rows < 5)
                    {
                        Pnl1.Height = DataList1.Height;
                    }
                }
                else
                {
                    content.Style.Add("display", "none");
                }
            }
            else
            {
                content.Style.Add("display", "none");
            }
        }
        #endregion
        private string CheckFile(FileUpload fu)
        {
            string res = string.Empty;
            int filesize = fu.PostedFile.ContentLength;

            // Compares the posted length with the fileSize set in HiddenBtn_Click; the message
            // reports whole megabytes by integer division.
            if (filesize > fileSize)
            {
                res = "文件大小超过了" + fileSize / 1024 / 1024 + "M,请重新选择！";
            }

            return res;
        }
        #region 确认保存

        /// <summary>
        /// Saves only the current emp's new rows. Rows loaded from flow_attach carry their stored
        /// state_no, and this method inserts that as empty.
        /// </summary>
        protected void IBupload_Click(object sender, ImageClickEventArgs e)
        {
            DataView dv = dtFile.DefaultView;
            dv.RowFilter = "emp_upload='" + emp + "' and state_no='1'";
            if (dv.Count > 0)
            {
                for (int i = 0; i < dv.Count; i++)
                {
                    SortedList slParams = new SortedList();
                    slParams.Add("flow_no", flow);
                    slParams.Add("dept_no", dept);
                    slParams.Add("sheet_no", sheet);


                    slParams.Add("emp_upload", emp);
                    slParams.Add("date_upload", DateTime.Now);
                    slParams.Add("state_no", "");//启用，目的是为了最后一次提交的时候检查新上传的文件是否已经上传完毕
                    slParams.Add("item_no", Convert.ToInt32(dv[i]["item_no"]));
                    slParams.Add("files_path", dv[i]["files_path"].ToString());
                    slParams.Add("files_name", dv[i]["files_name"].ToString());
                    slParams.Add("files_name_old", dv[i]["files_name_old"].ToString());
                    slParams.Add("files_size", dv[i]["files_size"].ToString());
                    ((DBTable)new eTable("hj", "flow_attach")).Insert(slParams);

                    //移动文件
                    string file_name = dv[i]["files_name"].ToString();
                    string tmep_filepath = tempDir + emp + @"\" + file_name;
                    // The file is moved only if its temp copy still exists. The destination folder
                    // is created when needed, and File.Move throws if a file with that name is
                    // already there.
                    if (File.Exists(tmep_filepath))
                    {
                        files_path = rootDir + flow + @"\" + dept + @"\";
                        if (!Directory.Exists(files_path))
                        {
                            Directory.CreateDirectory(files_path);
                        }
                        string dest_path = files_path + file_name;
                        File.Move(tmep_filepath, dest_path);
                    }

                }
            }
            // Sets HDattach in the grandparent page and submits that page's first form; this
            // happens even when there was nothing to save.
            Response.Write("<script language=javascript>parent.parent.document.getElementById('HDattach').value='attach';</script>");
            Response.Write("<script language=javascript>parent.parent.document.forms(0).submit();</script>");
        }
        #endregion
        /// <summary>
        /// In the decrypted string, characters 0-1 are flow, 2-5 dept, 6-11 sheet and 18-22 emp,
        /// and 12-17 are skipped. A string shorter than 23 characters makes Substring throw.
        /// </summary>
        private void BreakParam()
        {
            string strPara = Encrypt.DecryptURL(HDparamEn.Value);
            flow = strPara.Substring(0, 2);
            dept = strPara.Substring(2, 4);
            sheet = strPara.Substring(6, 6);
            emp = strPara.Substring(18, 5);
            filecount = Convert.ToInt32(HDfilecount.Value);
        }
        private void RegisterButton()
        {
            // Closes the popup on the client side; returning false stops the postback.
            IBcancle.Attributes.Add("onclick", "parent.ClosePop();return false;");
        }
    }
}
