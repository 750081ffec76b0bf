/*
 * What the loaders share: the DataSet of items and links, the item and the link being worked on,
 * the busy flags of the two queues and the temporary name of the file being downloaded.
 */
namespace WebCastHelper.Classes
{
    public class DataCenter
    {
        public static brinoraDataSet DataSet = new brinoraDataSet();
        public static brinoraDataSet.itemRow CurrentItem;
        public static brinoraDataSet.linkRow CurrentLink;
        public static bool IsItemUpdaterRun;
        public static bool IsFileUpdaterRun;
        public static string FileNameGuid;
    }
}
