/*
 * Three enums, each nested as Get in its own static class, so values read like
 * ApiConnectionName.Get.AESLFMSDB.
 */
namespace IxriDor.App_Code
{
    public static class ApiConnectionName
    {
        public enum Get { AESLFMSDB, OrcaleDB,AESLFMSDBNEW,AESLSTDDB }
    }

    public static class ApiConnectionDataBase
    {
        public enum Get { Oracle, SQL}
    }

    public static class ConnectionCommandExecutionType
    {
        public enum Get { Scalar, NonQuery, DataTable}
    }

}
