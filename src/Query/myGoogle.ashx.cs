/*
 * Writes a UTF-8 plain-text response chosen by the idGoogle query value. ProcessRequest copies
 * every query-string pair into ht. makeGoogle then maps the part of idGoogle after its first
 * underscore to a Meeting.Query type in this assembly and writes what that type's GetDataInfo
 * returns. If no such type exists, it writes mGoogle.GetGoogleList for the empty dt table instead.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Sysmis.Special.Query;
using System.Reflection;
using Sysmis.Special.Query;
using System.Web;
using System.Web.Services;
using System.Text;

namespace Meeting.Query
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class myGoogle : IHttpHandler
    {
        Hashtable ht = new Hashtable();
        string idGoogle = string.Empty;
        DataTable dt = new DataTable();

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.ContentEncoding = Encoding.UTF8;
            for (int i = 0; i < context.Request.QueryString.Count; i++)
            {
                ht.Add(context.Request.QueryString.Keys[i], context.Request.QueryString[i].ToString());
            }
            // The request must carry idGoogle, since a missing key makes the lookup return null
            // before ToString is called.
            idGoogle = ht["idGoogle"].ToString();
            makeGoogle(context);
        }

        public bool IsReusable
        {
            get
            {
                // Each request gets a fresh handler, so ht never still holds an earlier request's
                // keys, which would make Add throw on a repeated key.
                return false;
            }
        }

        private void makeGoogle(HttpContext context)
        {
            // With no underscore, IndexOf gives -1, so start + 1 is 0 and the whole value is used;
            // for example, a_b_C gives Meeting.Query.b_C.
            int start = idGoogle.IndexOf('_');
            string type = "Meeting.Query." + idGoogle.Substring(start + 1);
            Assembly asm = Assembly.GetExecutingAssembly();    //获取当前执行程序集  
            Type tt = asm.GetType(type);//获取完全限定的（它包括命名空间）、指定的System.Type的名称。  
            if (tt != null)
            {
                MethodInfo method = tt.GetMethod("GetDataInfo");
                object objectInstance = asm.CreateInstance(type);
                ParameterInfo[] ps = method.GetParameters();
                // GetDataInfo receives the whole ht table only when its first parameter is a
                // Hashtable; otherwise it is called with no arguments.
                if (ps.Length > 0 && ps[0].ParameterType.Equals(typeof(Hashtable)))
                {
                    context.Response.Write((string)method.Invoke(objectInstance, new object[] { ht }));
                }
                else
                {
                    context.Response.Write((string)method.Invoke(objectInstance, null));
                }
            }
            else
            {
                context.Response.Write(mGoogle.GetGoogleList(dt));
            }
        }
    }
}
