using IxriDor.App_Code;
using System.Data.SqlClient;
using System.Web;

namespace IxriDor.DataRepository.BFL
{
    public class BFLDr
    {
        string sqlUSPName = string.Empty;
        string sqlQryText = string.Empty;
        SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();
        SqlCommand sqlCommand;
  
    }
}
