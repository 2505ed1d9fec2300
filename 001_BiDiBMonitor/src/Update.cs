/*
 * Plain data holders for firmware updates of several nodes at once. UpdateNode pairs a BiDiBnode
 * with its feature list, a display string and an id. MultiUpdateFile holds one file name with a
 * destination byte. UpdateTreeNode ties a tree view node to the list of such files found for it in
 * the update index. None of the classes has any behaviour beyond storing values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BiDiBLib;
using BiDiBAccessoryMacroPlugIn;

namespace BiDiBMonitor
{
    /// <summary>
    /// Klasse zum Speichern der Node-Daten für Multiupdate.
    /// </summary>
    public class UpdateNode
    {
        /// <summary>
        /// Null until a caller sets it.
        /// </summary>
        private BiDiBnode _bnode;
        public BiDiBnode bnode
        {
            get { return _bnode; }
            set { _bnode = value; }
        }
        /// <summary>
        /// Starts empty rather than null, so callers can add features without creating the list
        /// first.
        /// </summary>
        public List<NodeFeature> FeatureList = new List<NodeFeature>();
        private string _NodeString;
        public string NodeString
        {
            get { return _NodeString; }
            set { _NodeString = value; }
        }
        private int _id;
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
    }

    /// <summary>
    /// Klasse zum Speichern der Multiple Firmware-Updatedaten
    /// </summary>
    public class MultiUpdateFile
    {
        private byte _FileDestination;
        private string _Filename;
        public string Filename
        {
            get { return _Filename; }
            set { _Filename = value; }
        }
        public byte FileDestination
        {
            get { return _FileDestination; }
            set { _FileDestination = value; }
        }
    }

    /// <summary>
    /// TreeNode mit Path aus der Index Datei der Updatedateien
    /// </summary>
    public class UpdateTreeNode
    {
        private TreeNode _tn;
        public TreeNode tn
        {
            get { return _tn; }
            set { _tn = value; }
        }
        /// <summary>
        /// Not created here; it stays null until a list is assigned.
        /// </summary>
        private List<MultiUpdateFile> _mufl;
        public List<MultiUpdateFile> mufl
        {
            get { return _mufl; }
            set { _mufl = value; }
        }
    }
}
