/*
 * Updates one column of one meetingprogress row from a GET request and writes no response body.
 * The id query value carries the meeting id in its first six characters and the sequence number in
 * the rest, idx picks the column, and val supplies the new value.
 */
namespace Meeting.Ashx
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Services;
    using Sysmis.Data;
    using System.Collections;


    [WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1), WebService(Namespace="http://tempuri.org/")]
    public class Emeetingprogress : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            context.Response.ContentEncoding =System.Text.Encoding.UTF8;
            context.Request.ContentEncoding =System.Text.Encoding.UTF8;

            // All three query values must be present, since Trim is called on each directly.
            string Id = context.Request.QueryString["id"].Trim();
            string Value =context.Request.QueryString["val"].Trim();
            string Index = context.Request.QueryString["idx"].Trim();
            string key = "";
            // Maps idx to a column: "6" is progress, "7" is emp_no and "8" is emp_name.
            switch (Index)
            {
                case "6":
                    key = "progress";
                        break;
                case "7":
                    key = "emp_no";
                    break;
                case "8":
                    key = "emp_name";
                    break;
            }
                 SortedList hash = new SortedList();

            // For id "M123452" this gives meeting_id "M12345" and seq_no "2". An id shorter than
            // six characters makes Substring throw.
            hash.Add("meeting_id", Id.Substring(0,6));
            hash.Add("seq_no",Id.Substring(6));
            hash.Add(key, Value);
            // Builds the parameterised assignment, for example "progress=@progress" for idx 6,
            // which is passed to Update with the values.
            string s=key+"=@"+key;
            new eTable("hs", "meetingprogress").Update(hash, s);
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
