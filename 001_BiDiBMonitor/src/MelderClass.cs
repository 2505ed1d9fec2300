using System;
using System.Windows.Forms;
using System.Collections.Generic;
using BiDiBLib;
using StepControlPlugIn;
using BiDiBAccessoryMacroPlugIn;


/// <summary>
/// Per-node status for up to 16 addresses, stored as parallel arrays indexed 0..15. An entry whose
/// high and low address bytes are both zero marks the end of the used slots.
/// </summary>
public class MelderSwitchStatus
{
    public int MelderID;
    public bool status;
    public byte[] addressH = new byte[16];
    public byte[] addressL = new byte[16];
    public byte current;
    public byte adrnum;
    public int[] speed = new int[16];
    public String[] dir = new String[16];

    // pointer auf die naechste Instanz
    public MelderSwitchStatus Next;
};

public class ListOfStatus
{
    /* versucht die erste Instanz mit adrh/adrl zu finden.
       Wenn gefunden -> setzt Speed fuer diesen Eintrag.

       Wird keine Adresse gefunden, wird ein false zurueck geliefert.
       (Spricht die Adresse gibt nicht, evtl noch nicht registriert
        oder irrtuemlicherweise geloescht...)
     */

    public bool SetSpeed(List < MelderSwitchStatus > mssl, byte adrh, byte adrl, int speed)
    {
        bool found = false;
        int i = 0;

        found = false;

        foreach (MelderSwitchStatus mss in mssl)
        {
            i = 0;
            // The scan stops at the first all-zero address slot, so entries must be packed from
            // index 0. Address 0/0 itself can never be found.
            while ((i < 16) && (mss.addressL[i] > 0 || mss.addressH[i] > 0) && (!found))
            {
                if ((mss.addressL[i] == adrl) && (adrh == mss.addressH[i]))
                {
                    found = true;
                    mss.speed[i] = speed;
                    // The method returns on the first match, so only the first entry holding that
                    // address gets the speed.
                    return found;
                }
                ++i;
            }
        }
        return found;
    }
}





/* Die Klassen behndeln die Listen der Messages
   und Funktionen fuer die Listen, z.B. finden.
   zuerst eine class fuer das Listenelement, dann eine Klasse fuer die Liste*/


public class BiDiBMessage
{

    public byte msgnum;
    public String msg;
    public String msgtype;

    public BiDiBMessage Next;

  
}


/// <summary>
/// A singly linked list that adds at the head, so position 0 is always the newest message. size is
/// only kept consistent through Add and Delete.
/// </summary>
public class ListOfBiDiBMessage
{
    private int size;

    public BiDiBMessage Head;

    public ListOfBiDiBMessage()
    {
        size = 0;
    }

    public int Count
    {
        get { return size; }
    }

    public int Add(BiDiBMessage NewItem)
    {

        BiDiBMessage Cell = new BiDiBMessage();
        // The new cell is replaced by NewItem right away, so the item itself is linked in, not a
        // copy. Adding the same object twice creates a cycle.
        Cell = NewItem;

        Cell.Next = Head;
        Head = Cell;
        return size++;
    }

    public BiDiBMessage Retrieve(int pos)
    {
        BiDiBMessage Cell = Head;

        // A position past the end yields null. A negative position yields Head.
        for (int i = 0; i < pos && Cell != null; Cell = Cell.Next, ++i) ;

        return Cell;
    }

    public bool Delete()
    {
        if (Head == null)
        {
            return false;
        }
        else
        {
            // This unlinks the head element, the newest message.
            BiDiBMessage Cell = Head;

            Head = Cell.Next;
            --size;

            return true;
        }
    }

    public bool Delete(int pos)
    {
        // Retrieve walks from the head on every call, so each deletion costs three O(n) walks.
        if (Retrieve(pos) == null)
        {
            return false;
        }
        else
        {
            if (pos == 0)
                Head = Retrieve(1);
            else
                (Retrieve(pos - 1)).Next = Retrieve(pos + 1);
            --size;

            return true;
        }
    }

    public bool FindUniqueID(BiDiBMessage NodeToFind)
    {
        BiDiBMessage Cell = new BiDiBMessage();
        if (NodeToFind != null)
        {
            Cell = Head;
            while (Cell != null)
            {
                // A match needs both the message text and the message number to be equal, and
                // strings compare by value here.
                if ((Cell.msg == NodeToFind.msg) && (Cell.msgnum == NodeToFind.msgnum))
                {
                    return true;
                }
                Cell = Cell.Next;
            }
        }
        return false;
    }

}
