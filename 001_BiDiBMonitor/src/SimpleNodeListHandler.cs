/*
 * Mirrors the monitor's node objects into a list of BiDiBLib simple nodes, the kind of list
 * AddAddOn passes to add-ons. AddNodeToSimpleList copies address, class, producer, version,
 * identity and status fields into a new entry and appends it. RemoveNodeToSimpleList deletes
 * entries that match by HexUID and address. Both methods change the caller's list in place, and
 * adding makes no duplicate check.
 */
namespace BiDiBMonitor
{
    public class SimpleNodeListHandler
    {
        /* Wird von Parallelthread aus aufgerufen */

        public void AddNodeToSimpleList(System.Collections.Generic.List<BiDiBLib.BiDiBSimpleNode> SimpleNodeList, BiDiBMonitor.BiDiBnode bn)
        {
            // Each call creates a separate entry, so adding one node twice gives two entries,
            // which a single removal then deletes together.
            BiDiBLib.BiDiBSimpleNode bsn = new BiDiBLib.BiDiBSimpleNode();

            bsn.adr1 = bn.adr1;
            bsn.adr2 = bn.adr2;
            bsn.adr3 = bn.adr3;
            bsn.adr4 = bn.adr4;
            bsn.ClassID1 = bn.ClassID1;
            bsn.ClassID2 = bn.ClassID2;
            bsn.ProducerID1 = bn.ProducerID1;
            bsn.ProducerID2 = bn.ProducerID2;
            bsn.ProducerID3 = bn.ProducerID3;
            bsn.ProducerID4 = bn.ProducerID4;
            bsn.pw1 = bn.pw1;
            bsn.pw2 = bn.pw2;
            bsn.sw1 = bn.sw1;
            bsn.sw2 = bn.sw2;
            bsn.sw3 = bn.sw3;
            bsn.PID = bn.PID;
            bsn.VPID = bn.VPID;
            bsn.HexUID = bn.HexUID;
            bsn.FreeName = bn.FreeName;
            bsn.VendorID = bn.VendorID;
            // The feature list is shared by reference, not copied, so later changes to the node's
            // Fet show through this entry.
            bsn.FeatureList = bn.Fet;
            bsn.NumOfVendorPIDBit = bn.NumOfVendorPIDBit;
            bsn.status = bn.status;

            SimpleNodeList.Add(bsn);

        }

        /* Wird von Parallelthread aus aufgerufen */

        public void RemoveNodeToSimpleList(System.Collections.Generic.List<BiDiBLib.BiDiBSimpleNode> SimpleNodeList, BiDiBMonitor.BiDiBnode bn)
        {
            // This builds a fresh object; entries are matched by address and unique id below,
            // since BiDiBSimpleNode compares by reference.
            BiDiBLib.BiDiBSimpleNode bsn = new BiDiBLib.BiDiBSimpleNode();

            // Only HexUID and the four address bytes decide the match below; a node whose address
            // differs from when it was added leaves its old entry in place.
            bsn.adr1 = bn.adr1;
            bsn.adr2 = bn.adr2;
            bsn.adr3 = bn.adr3;
            bsn.adr4 = bn.adr4;
            bsn.ClassID1 = bn.ClassID1;
            bsn.ClassID2 = bn.ClassID2;
            bsn.ProducerID1 = bn.ProducerID1;
            bsn.ProducerID2 = bn.ProducerID2;
            bsn.ProducerID3 = bn.ProducerID3;
            bsn.ProducerID4 = bn.ProducerID4;
            bsn.pw1 = bn.pw1;
            bsn.pw2 = bn.pw2;
            bsn.sw1 = bn.sw1;
            bsn.sw2 = bn.sw2;
            bsn.sw3 = bn.sw3;
            bsn.PID = bn.PID;
            bsn.VPID = bn.VPID;
            bsn.HexUID = bn.HexUID;
            bsn.FreeName = bn.FreeName;
            bsn.VendorID = bn.VendorID;
            bsn.FeatureList = bn.Fet;
            bsn.NumOfVendorPIDBit = bn.NumOfVendorPIDBit;
            bsn.status = bn.status;

            // Removing a node that is not in the list is silent.
            SimpleNodeList.RemoveAll(x => x.HexUID == bsn.HexUID && x.adr1 == bsn.adr1 && x.adr2 == bsn.adr2 && x.adr3 == bsn.adr3 && x.adr4 == bsn.adr4);
        }
    }
}
