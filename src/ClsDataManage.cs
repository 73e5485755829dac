using System;
using System.Data;
using System.Data.OleDb;
using System.Web.UI;

/// <summary>
/// 数据读写：在页面设定的连接上执行查询与更新
/// </summary>
public class ClsDataManage
{
    private OleDbConnection myConnection;

    public ClsDataManage(String vTimeZone)
    {
    }

    /// <summary>
    /// 已打开的数据库连接
    /// </summary>
    public OleDbConnection SetMyConnection
    {
        set { myConnection = value; }
    }

    /// <summary>
    /// 查询结果填入数据集的指定表
    /// </summary>
    public void GetDataSet(Page vPage, ref DataSet vDataSet, String vSql, String vTableName)
    {
        new OleDbDataAdapter(vSql, myConnection).Fill(vDataSet, vTableName);
    }

    /// <summary>
    /// 执行更新，返回影响的行数
    /// </summary>
    public int ExecuteDataUpdate(Page vPage, String vSql)
    {
        return new OleDbCommand(vSql, myConnection).ExecuteNonQuery();
    }

    /// <summary>
    /// 分页查询：从第 vStart 行起取 vCount 行，填入 Tables[0]
    /// </summary>
    public void GetDataSetList(ref DataSet vDataSet, String vSql, int vStart, long vCount)
    {
        new OleDbDataAdapter(vSql, myConnection).Fill(vDataSet, vStart, (int)vCount, "Table");
    }

    /// <summary>
    /// 记录总数，vWhere 以 where 开头
    /// </summary>
    public long GetRecordCount(Page vPage, String vTableName, String vWhere)
    {
        return Convert.ToInt64(new OleDbCommand("SELECT count(*) FROM " + vTableName + " " + vWhere, myConnection).ExecuteScalar());
    }
}
