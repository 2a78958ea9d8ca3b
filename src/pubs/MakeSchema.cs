/*
 * Writes one or two DataTables to a fixed report folder in two files: a data file with inline
 * schema named rptName plus "-DATA.xml", and a schema-only file named rptName plus ".xml".
 * Existing files are overwritten.
 */
namespace Meeting.pubs
{
    using System.Data;
    using System.Runtime.CompilerServices;

    public class MakeSchema
    {
        public static void ds2xml(string rptName, DataTable dtMaster, DataTable dtDetail)
        {
            DataSet ds = new DataSet();
            // Tables are copied because a DataTable can belong to only one DataSet, which leaves
            // the caller's tables unattached; the copies are renamed master and detail.
            DataTable masterTable = dtMaster.Copy();
            masterTable.TableName = "master";
            DataTable detailTable = dtDetail.Copy();
            detailTable.TableName = "detail";
            ds.Tables.Add(masterTable);
            ds.Tables.Add(detailTable);
            ds.WriteXml("D:\\Sysnet Files\\Report\\XML\\" + rptName + "-DATA.xml", XmlWriteMode.WriteSchema);
            ds.WriteXmlSchema("D:\\Sysnet Files\\Report\\XML\\" + rptName + ".xml");
        }

        public static void ds2xml(string rptName, DataTable dt)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(dt.Copy());
            ds.WriteXml("D:\\Sysnet Files\\Report\\XML\\" + rptName + "-DATA.xml", XmlWriteMode.WriteSchema);
            ds.WriteXmlSchema("D:\\Sysnet Files\\Report\\XML\\" + rptName + ".xml");
        }
    }
}
