namespace IXLEDEX.SQLDBManager.BackRestCollectionsTableAdapters {
    public class BackRestCollections {
        public BackRestCollections() {
        }
    }
}
#pragma warning restore 1591
