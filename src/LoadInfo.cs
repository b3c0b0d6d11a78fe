/*
 * Supplies ODBC connection settings: GetConnStr fills a new clsConst with a fixed driver name,
 * data source, category, user ID and password and returns it, while clsConst only carries those
 * five public strings, each starting empty.
 */
namespace Common
{
    public class Loadifno
    {
        public clsConst GetConnStr()
        {
            clsConst Const = new clsConst();

            try
            {
                Const.DRIVER = "{iSeries Access ODBC Driver}";
                Const.DATASOURCE = "10.1.1.193";
                Const.CATEGORY = "SLDBLIB";
                Const.USERID = "dbuser";
                Const.PASSWORD = "<PASSWORD>";
            }
            catch
            {
            }

            return Const;
        }
    }


    public class clsConst
    {
        public string DRIVER = "";
        public string DATASOURCE = "";
        public string CATEGORY = "";
        public string USERID = "";
        public string PASSWORD = "";
    }

}
