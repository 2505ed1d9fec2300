namespace BiDiBLib
{
    public enum InterfaceTechnology : byte 
    {
        NO                  = 0,
        BiDiB_Serial        = 0x01,
        BiDiB_Network       = 0x02,
    }

    /// <summary>
    /// Several members share a value on purpose (RC_GET_TID and RC_TID are both 2, RC_PING_ONCE and
    /// RC_PING_COLLISION are both 4), so converting a byte back to a name gives only one of them.
    /// </summary>
    public enum RCPLUS : byte
    {
        //==== optional payload 0: routing preferences =====//
        RC_P0                           = 0x00,
        /// <summary>
        /// Bit 0 carries the routing preference, so each _P1 member is its _P0 partner plus one.
        /// </summary>
        RC_P1                           = 0x01,


        //==== optional payload 0 Type Indicator (datagram 1) and Routing indicator ====//
        RC_TYPE_LOCO                    = 0b00000000,
        /// <summary>
        /// Bit 1 marks an accessory; a loco leaves it clear, so RC_PONG_OKAY_ACCESSORY_P0 is 0b1000
        /// plus 0b10, which is 0b1010.
        /// </summary>
        RC_TYPE_ACC                     = 0b00000010,


        //== optional payload 0 Collision Type Indicator and preferences Routing indicator (RC+ Collision messages) ===//
        RC_BIND                         = 0b00000000, // optional payload 1 must be transmitted BIND_LEN_LOCO or BIND_LEN_ACC
        RC_PING                         = 0b00000001,
        RC_GET_TID                      = 0b00000010,
        RC_TID                          = 0b00000010,
        RC_SET_TID                      = 0b00000011, // optional payload 1 TID 
        RC_PING_ONCE                    = 0b00000100,
        RC_FIND                         = 0b00000110,

        RC_PING_ONCE_P0                 = 0b00000100,
        RC_PING_ONCE_P1                 = 0b00000101,
        RC_FIND_P0                      = 0b00000110,
        RC_FIND_P1                      = 0b00000111,


        //==== optional payload 0 bind accepted =====//
        RC_BIND_ACCEPTED                = 0x00,


        //== optional payload 0 collision ===//
        RC_COLLISION                    = 0x04,         // optional payload 1 detected collision UID (length 9 Bytes).

        RC_PING_COLLISION               = 0b00000100,
        RC_FIND_COLLISION               = 0b00000110,


        //== optional payload 0 pong ===//
        //    optional payload 1 addressed device details (device UID length 9 Bytes), Track protocol (PROT_MM),
        //    12 bit TID (address), RC protocol format details(pong_rc), Track dimension shift (for binding)
        RC_PONG_OKAY                    = 0b00001000,
        /// <summary>
        /// Bit 2 set on top of bit 3 tells a new pong from an okay pong: 0b1000 plus 0b100 gives
        /// 0b1100.
        /// </summary>
        RC_PONG_NEW                     = 0b00001100,

        RC_BIND_ACCEPTED_LOCO                   = 0x00,
        RC_BIND_ACCEPTED_ACCESSORY              = 0x02,

        RC_PING_COLLISION_P0            = 0b00000100,
        RC_PING_COLLISION_P1            = 0b00000101,
        RC_FIND_COLLISION_P0            = 0b00000110,
        RC_FIND_COLLISION_P1            = 0b00000111,

        RC_PONG_OKAY_LOCO_P0            = 0b00001000,
        RC_PONG_OKAY_LOCO_P1            = 0b00001001,
        RC_PONG_OKAY_ACCESSORY_P0       = 0b00001010,
        RC_PONG_OKAY_ACCESSORY_P1       = 0b00001011,
        
        /// <summary>
        /// The four bits combine as new-pong, okay-pong, accessory and routing, so 0b1111 is a new
        /// accessory pong with preference 1.
        /// </summary>
        RC_PONG_NEW_LOCO_P0             = 0b00001100,
        RC_PONG_NEW_LOCO_P1             = 0b00001101,
        RC_PONG_NEW_ACCESSORY_P0        = 0b00001110,
        RC_PONG_NEW_ACCESSORY_P1        = 0b00001111,

    }

}
