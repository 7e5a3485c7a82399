/*
 * Checks that the configured SQL Server database exists, creates it if it does not, and then opens
 * a connection to it that stays open. All settings come from TDevMan.SQLParam. InitConnection must
 * run first because it creates ConnectionM, which CheckDataBase and CreateDatabase both use. The
 * master connection is opened and closed inside each call, while Connection is left open. Failures
 * are written to TLogs.SQLLog and never thrown to the caller.
 */
namespace DORVETEC
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    internal class TDatabase
    {
        /// <summary>
        /// Set only by InitConnection: true once Connection has opened, false after any failure
        /// there.
        /// </summary>
        public static bool Connected = false;
        public static SqlConnection Connection;
        /// <summary>
        /// Points at the master database and is used only to look up and create the target
        /// database.
        /// </summary>
        public static SqlConnection ConnectionM;
        public static Timer RecordTimer;

        public static bool CheckDataBase()
        {
            TSQLParam sQLParam = TDevMan.SQLParam;
            try
            {
                ConnectionM.Open();
                SqlCommand cmd = new SqlCommand("SELECT Name FROM master.dbo.sysdatabases WHERE Name = @Name", ConnectionM);
                // A null database name is sent as an empty string, so the lookup finds no row.
                cmd.Parameters.AddWithValue("@Name", sQLParam.DatabaseName() ?? "");
                SqlDataReader reader = cmd.ExecuteReader();
                // One matching row means the database exists. Any exception also returns false, so
                // InitConnection will then try CreateDatabase.
                bool hasRows = reader.HasRows;
                reader.Close();
                return hasRows;
            }
            catch (Exception exception)
            {
                TLogs.SQLLog.AddILog("TDatabase:CheckDatabase", "Database kontrol edilirken hata oluştu" + exception.Message);
                return false;
            }
            finally
            {
                ConnectionM.Close();
            }
        }

        public static bool CreateDatabase()
        {
            TSQLParam sQLParam = TDevMan.SQLParam;
            try
            {
                ConnectionM.Open();
                // CREATE DATABASE cannot take the name as a parameter, so it is bracket-quoted
                // with each "]" doubled; for example, a]b becomes [a]]b].
                string databaseName = (sQLParam.DatabaseName() ?? "").Replace("]", "]]");
                new SqlCommand("CREATE DATABASE [" + databaseName + "]", ConnectionM).ExecuteNonQuery();
                return true;
            }
            catch (Exception exception)
            {
                TLogs.SQLLog.AddILog("TDatabase:CreateDatabase", "Database kontrol edilirken hata oluştu" + exception.Message);
                return false;
            }
            finally
            {
                ConnectionM.Close();
            }
        }

        public static string DataTableName()
        {
            TSQLParam sQLParam = TDevMan.SQLParam;
            return "";
        }

        public static void DeleteTable(string TableName)
        {
            string str = "";
            try
            {
                str = "DROP TABLE " + TableName;
            }
            catch (Exception exception)
            {
                TLogs.SQLLog.AddILog("TDatabase:DeleteTable", str + " işletilirken hata oluştu:" + exception.Message);
            }
        }

        /// <summary>
        /// Returns 1 if Con holds a user table named TableName, 0 if it does not, and -1 if the
        /// query throws, for example when Con is closed.
        /// </summary>
        public static int DbTableExists(string TableName, SqlConnection Con)
        {
            try
            {
                string cmdText = "IF EXISTS (SELECT * FROM DBO.SYSOBJECTS WHERE ID = OBJECT_ID(@TableName)AND OBJECTPROPERTY(ID, N'ISUSERTABLE') = 1) SELECT 1 ELSE SELECT 0";
                SqlCommand cmd = new SqlCommand(cmdText, Con) { CommandType = CommandType.Text };
                cmd.Parameters.Add("@TableName", SqlDbType.NVarChar, 776).Value = TableName ?? "";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public static string ConnectionString()
        {
            TSQLParam sQLParam = TDevMan.SQLParam;
            // Joins the raw SQLParam values into the connection string, with the password
            // included.
            return ("Data Source=" + sQLParam.Name + ";Initial Catalog=" + sQLParam.DatabaseName() + ";Persist Security Info=True;User ID=" + sQLParam.UserName + ";Password=" + sQLParam.Password);
        }

        public static string ConnectionStringMaster()
        {
            TSQLParam sQLParam = TDevMan.SQLParam;
            return ("SERVER=" + sQLParam.Name + ";Database=master;User ID=" + sQLParam.UserName + ";Password=" + sQLParam.Password);
        }

        public static bool InitConnection()
        {
            try
            {
                TSQLParam sQLParam = TDevMan.SQLParam;
                ConnectionM = new SqlConnection(ConnectionStringMaster());
                // CreateDatabase's result is ignored. If the database is still missing,
                // Connection.Open below throws and the catch sets Connected to false.
                if (!CheckDataBase())
                {
                    CreateDatabase();
                }
                Connection = new SqlConnection(ConnectionString());
                Connection.Open();
                Connected = true;
            }
            catch (Exception exception)
            {
                Connected = false;
                TLogs.SQLLog.AddILog("TDatabase:InitConection", "Bağlantı kurulamadı" + exception.Message);
            }
            return Connected;
        }

        public static void Init()
        {
            InitConnection();
            if (Connected)
            {
            }
        }

        public static void Timer_Tick(object sender, EventArgs eArgs)
        {
            DateTime now = DateTime.Now;
        }
    }
}
