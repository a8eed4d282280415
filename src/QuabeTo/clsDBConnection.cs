/*
 * Keeps one static connection built from myConnectionString. GetConnection closes it if it is open
 * and returns a new, unopened connection with the same string, which the caller must open and
 * dispose.
 */
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Web.Configuration;

namespace QuabeTo
{
    public class clsDBConnection
    {
        public static SqlConnection Con = new SqlConnection(WebConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString);

        public static SqlConnection GetConnection
        {
            get
            {
                if (Con.State == ConnectionState.Open) Con.Close();
                return new SqlConnection(Con.ConnectionString);
            }
        }
    }
}
