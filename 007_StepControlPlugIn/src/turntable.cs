using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace StepControlPlugIn
{
    public class t_turntable_config_item
    {
        public int Item;
        public int Value;
        /// <summary>
        /// A second copy kept beside Value; nothing in this class keeps the two in step.
        /// </summary>
        public int ValueOld;
        public bool IsInt;
        public bool IsLong;
        public byte TypeEnum;
        public bool ValueBool;
        /// <summary>
        /// Always four entries, created with the item, so the array is never null unless
        /// reassigned.
        /// </summary>
        public bool[] ValueRadio = new bool[4];
        /// <summary>
        /// Fixed at four CV numbers per item; nothing here ties the count to any other field.
        /// </summary>
        public int[] CVs = new int[4];
        public string TextValue;  // vom CV abgeleiteter Anzeigetext
        public string CVKeyword; // falls statt Zahl nur Keywords gefordert sind

    }

    public class t_turntable_config // Konfigurateionswerte der DB
    {
        /// <summary>
        /// A byte, so nothing here enforces the 2..4 range named in the comment.
        /// </summary>
        public byte currentIndex;  // der darzustellende Einstellsatz 2..4
        public bool ReadAllOK;
        public bool ReadAllIsActiv;   // die Anforderung des gesamten CV-Satzes aktiv?
        public bool ReadSecond;   // 2. Satz wird gewünscht
        public bool ReadThird;   // 3. Satz wird gewünscht
        public bool ReadFourth;   // 4. Satz wird gewünscht
        public bool WriteAllOK;
        public bool WriteAllIsActiv;   // Schreiben des gesamten CV-Satzes aktiv?
        public int WriteIndex;
        public bool WriteSecond;   // auf 2. Satz wird geschrieben
        public bool WriteThird;   // auf 3. Satz wird geschrieben
        public bool WriteFourth;   // auf 4. Satz wird geschrieben
        public int BridgeAngle_current;  // bridgestellung in Schritten
        public int TunnTableSteps_current;  // kompletter Drehschritte
        public List<t_turntable_config_item> ConfigList = new List<t_turntable_config_item>();
    }

    public class t_turntable_accessory_item
    {
        public byte Item;
        public byte AspectCount;
        public byte CurrentAspect;

    }

    public class t_turntable_accessory  // Werte der aktiven Weichen in der Drehscheibe
    {
        public byte currentIndex;  // ist f+r die Abfrage bzw Bearbeitung noch nicht von Bedeutung
        public bool ReadAllOK;  // wurde schon einmal eingelesen
        public bool ReadAllIsActiv;   // die Anforderung des gesamten CV-Satzes aktiv?
        public bool ReadSecond;   // 2. Satz wird gewünscht
        public bool WriteAllOK;
        public bool WriteAllIsActiv;   // Schreiben des gesamten CV-Satzes aktiv?
        public int WriteIndex;
        public bool WriteSecond;   // auf 2. Satz wird geschrieben
        public List<t_turntable_accessory_item> AccessoryList = new List<t_turntable_accessory_item>();
    }


    public class t_turntable_target_item // Stackwerte der Drehscheibe
    {
        public int Item;  // Itemnummer im CV_Adressbereich 
        /// <summary>
        /// Five CV slots per target, allocated with the item.
        /// </summary>
        public int[] target_CVs = new int[5];

        public byte polarity;
        /// <summary>
        /// Held next to polarity; the class itself never compares or updates the pair.
        /// </summary>
        public byte polarityOld;
        /// <summary>
        /// Unsigned, so a step position can never be negative.
        /// </summary>
        public UInt32 position; // in Drehscheibenschritten
        public UInt32 positionOld; // in Drehscheibenschritten
        public int target_int; // intzahl am Send/Empfangspufferbeginn
        public bool valid;
        public bool CheckText;   // Anzeige zur Stelle neu laden  
        public bool CheckValid;
        public bool CheckPolarity;

        public bool SendAspectMsg;
        public bool Action;    // Drehschritt erledigt
        public string CVKeyword_Polarity; // falls statt Zahl nur Keywords gefordert sind
        public string CVKeyword_Position; // falls statt Zahl nur Keywords gefordert sind
        /// <summary>
        /// Left null until a graphic object is assigned.
        /// </summary>
        public MyGraphicObject ThisStub;  // die graphische Stelle
        public MyGraphicObject ThisStubText;  //  Grpaphikstelle zur Textzahl
    }

    public class t_TargetList_Item // Hilfsanzeigestruktur der Zielvorgaben
    {
        /// <summary>
        /// Refers to an entry that may also sit in TargetsList, so both lists can reach the same
        /// target object.
        /// </summary>
        public t_turntable_target_item turntable_target_item;
        public int num;
        public bool GotoAspectAllow;
        public string Position;
        /// <summary>
        /// A bool here, while the target item stores polarity as a byte.
        /// </summary>
        public bool polarity;
        public bool delete;
        public bool NewItem;
    }

    public class t_turntable_target
    {
        public byte currentIndex;  // der darzustellende Einstellsatz 2..4
        public bool ReadAllOK;
        public bool ReadAllIsActiv;   // die Anforderung des gesamten CV-Satzes aktiv?
        public int ReadIndex;
        public bool WriteAllOK;
        public bool WriteAllIsActiv;   // Schreiben des gesamten CV-Satzes aktiv?
        public int WriteIndex;
        public List<t_turntable_target_item> TargetsList = new List<t_turntable_target_item>();
        /// <summary>
        /// Built as a display aid next to TargetsList; the two lists are not kept the same length
        /// by this class.
        /// </summary>
        public List<t_TargetList_Item> OLV_TargetList = new List<t_TargetList_Item>(); // Hilfsliste zur Anzeige des Zielquellspeichers
    }

    public class t_turntable_target_GUIElemet
    {
        /// <summary>
        /// Each instance creates its own four controls, which are not placed on any form here.
        /// </summary>
        public CheckBox TargetIsValid = new CheckBox();
        public CheckBox TargetRevers = new CheckBox();
        public TextBox TargetPosition = new TextBox();
        public Button TargetStart = new Button();
    }

    public class t_turntable
    {
        /// <summary>
        /// All three parts are created with the turntable, so none is null unless reassigned.
        /// </summary>
        public t_turntable_config turntable_config = new t_turntable_config();
        public t_turntable_target turntable_target = new t_turntable_target();
        public t_turntable_accessory turntable_accessory = new t_turntable_accessory();

    }

}
