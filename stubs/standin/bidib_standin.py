#!/usr/bin/env python3
# Stand-in for the BiDiB interface hardware (a device, not rebuilt): plays an
# interface node and the nodes behind it on a pseudo-terminal and answers from
# their kept state.
#
# Test/dev stand-in only, not part of the product. Python 3, standard library only.
# Built from the public BiDiB protocol description (framing, CRC, message numbers).
#
# Usage:
#   python3 bidib_standin.py --link PATH [--link PATH2 ...] [--log FILE|-] [--pack]
#
# Prints "READY <slave-name>" on stdout once the links exist. Control commands
# on stdin, one a line:
#   lose N   node at local address N leaves  -> interface sends MSG_NODE_LOST
#   add N    node at local address N returns -> interface sends MSG_NODE_NEW
#   list     print the node table on stdout
#   quit     stop (links are removed)
# stdin at EOF (e.g. </dev/null) is fine: it keeps serving until SIGTERM/SIGINT.
#
# Adding messages later: a node class registers handlers in its `handlers` dict
# (msg_type -> method(msg)); a handler answers with self.send(MSG_TYPE, params...).
# Spontaneous messages (events) use the same self.send().

import argparse
import errno
import fcntl
import os
import select
import signal
import sys
import time
import tty

# --------------------------------------------------------------------------
# Protocol numbers (public BiDiB protocol)
# --------------------------------------------------------------------------

# downstream (host -> node)
MSG_SYS_GET_MAGIC = 0x01
MSG_SYS_GET_P_VERSION = 0x02
MSG_SYS_ENABLE = 0x03
MSG_SYS_DISABLE = 0x04
MSG_SYS_GET_UNIQUE_ID = 0x05
MSG_SYS_GET_SW_VERSION = 0x06
MSG_SYS_PING = 0x07
MSG_SYS_IDENTIFY = 0x08
MSG_SYS_RESET = 0x09
MSG_GET_PKT_CAPACITY = 0x0A
MSG_NODETAB_GETALL = 0x0B
MSG_NODETAB_GETNEXT = 0x0C
MSG_NODE_CHANGED_ACK = 0x0D
MSG_SYS_GET_ERROR = 0x0E
MSG_FEATURE_GETALL = 0x10
MSG_FEATURE_GETNEXT = 0x11
MSG_FEATURE_GET = 0x12
MSG_FEATURE_SET = 0x13
MSG_STRING_GET = 0x19
MSG_STRING_SET = 0x1A

# upstream (node -> host)
MSG_SYS_MAGIC = 0x81
MSG_SYS_PONG = 0x82
MSG_SYS_P_VERSION = 0x83
MSG_SYS_UNIQUE_ID = 0x84
MSG_SYS_SW_VERSION = 0x85
MSG_SYS_ERROR = 0x86
MSG_SYS_IDENTIFY_STATE = 0x87
MSG_NODETAB_COUNT = 0x88
MSG_NODETAB = 0x89
MSG_PKT_CAPACITY = 0x8A
MSG_NODE_NA = 0x8B
MSG_NODE_LOST = 0x8C
MSG_NODE_NEW = 0x8D
MSG_STALL = 0x8E
MSG_FEATURE = 0x90
MSG_FEATURE_NA = 0x91
MSG_FEATURE_COUNT = 0x92
MSG_STRING = 0x95

# names for the log (built from the constants above; later work adds its own)
MSG_NAMES = {v: k for k, v in dict(globals()).items() if k.startswith("MSG_") and isinstance(v, int)}

# unique-id class bits (first byte of the unique id)
CLASS_SWITCH = 0x01
CLASS_BOOSTER = 0x02
CLASS_ACCESSORY = 0x04
CLASS_DCC_PROG = 0x08
CLASS_DCC_MAIN = 0x10
CLASS_UI = 0x20
CLASS_OCCUPANCY = 0x40
CLASS_BRIDGE = 0x80  # interface: has nodes behind it

# feature numbers (public feature list)
FEATURE_BM_SIZE = 0
FEATURE_BM_ON = 1
FEATURE_BM_SECACK_AVAILABLE = 2
FEATURE_BM_SECACK_ON = 3
FEATURE_BM_CURMEAS_AVAILABLE = 4
FEATURE_BM_ADDR_DETECT_AVAILABLE = 8
FEATURE_BM_ADDR_DETECT_ON = 9
FEATURE_BM_ADDR_AND_DIR = 10
FEATURE_BST_VOLT_ADJUSTABLE = 15
FEATURE_BST_VOLT = 16
FEATURE_BST_CUTOUT_AVAIALABLE = 17  # (sic, spelled so in the public list)
FEATURE_BST_CUTOUT_ON = 18
FEATURE_BST_TURNOFF_TIME = 19
FEATURE_BST_INRUSH_TURNOFF_TIME = 20
FEATURE_BST_AMPERE_ADJUSTABLE = 21
FEATURE_BST_AMPERE = 22
FEATURE_BST_CURMEAS_INTERVAL = 23
FEATURE_ACCESSORY_COUNT = 40
FEATURE_ACCESSORY_SURVEILLED = 41
FEATURE_ACCESSORY_MACROMAPPED = 42
FEATURE_CTRL_INPUT_COUNT = 50
FEATURE_CTRL_INPUT_NOTIFY = 51
FEATURE_CTRL_SWITCH_COUNT = 52
FEATURE_CTRL_LIGHT_COUNT = 53
FEATURE_CTRL_SERVO_COUNT = 54
FEATURE_CTRL_SOUND_COUNT = 55
FEATURE_CTRL_MOTOR_COUNT = 56
FEATURE_CTRL_ANALOGOUT_COUNT = 57
FEATURE_CTRL_STRETCH_DIMM = 58
FEATURE_CTRL_BACKLIGHT_COUNT = 59
FEATURE_CTRL_MAC_LEVEL = 60
FEATURE_CTRL_MAC_SAVE = 61
FEATURE_CTRL_MAC_COUNT = 62
FEATURE_CTRL_MAC_SIZE = 63
FEATURE_CTRL_MAC_START_MAN = 64
FEATURE_CTRL_MAC_START_DCC = 65
FEATURE_CTRL_PORT_QUERY_AVAILABLE = 66
FEATURE_SWITCH_CONFIG_AVAILABLE = 67
FEATURE_CTRL_PORT_FLAT_MODEL = 70
FEATURE_CTRL_PORT_FLAT_MODEL_EXTENDED = 71
FEATURE_GEN_SPYMODE = 100
FEATURE_GEN_WATCHDOG = 101
FEATURE_GEN_DRIVE_ACK = 102
FEATURE_GEN_SWITCH_ACK = 103
FEATURE_GEN_POM_REPEAT = 106
FEATURE_GEN_DRIVE_BUS = 107
FEATURE_GEN_START_STATE = 110
FEATURE_STRING_SIZE = 252
FEATURE_RELEVANT_PID_BITS = 253

BIDIB_MAGIC = 0xAFFE
PKT_CAPACITY = 64
STRING_MAX = 24          # FEATURE_STRING_SIZE
RESEND_AFTER = 1.0       # seconds until MSG_NODE_LOST/NEW is sent once more

FRAME = 0xFE
ESCAPE = 0xFD


# --------------------------------------------------------------------------
# Framing: CRC-8 (Dallas/Maxim, poly 0x8C reflected, init 0), escaping
# --------------------------------------------------------------------------

def _crc_table():
    table = []
    for i in range(256):
        c = i
        for _ in range(8):
            c = (c >> 1) ^ 0x8C if c & 1 else c >> 1
        table.append(c)
    return table


CRC_TABLE = _crc_table()


def crc8(data, crc=0):
    for b in data:
        crc = CRC_TABLE[crc ^ b]
    return crc


def escape(data):
    out = bytearray()
    for b in data:
        if b in (FRAME, ESCAPE):
            out.append(ESCAPE)
            out.append(b ^ 0x20)
        else:
            out.append(b)
    return bytes(out)


def unescape(data):
    """Returns the unescaped bytes, or None if the packet ends inside an escape."""
    out = bytearray()
    esc = False
    for b in data:
        if esc:
            out.append(b ^ 0x20)
            esc = False
        elif b == ESCAPE:
            esc = True
        else:
            out.append(b)
    return None if esc else bytes(out)


def frame_packet(content):
    """content = one or more messages; returns FE <escaped content+crc> FE."""
    return bytes([FRAME]) + escape(content + bytes([crc8(content)])) + bytes([FRAME])


def build_message(addr, num, mtype, params=b""):
    """addr: tuple of local addresses (() = the interface itself)."""
    body = bytes(addr) + b"\x00" + bytes([num & 0xFF, mtype & 0xFF]) + bytes(params)
    return bytes([len(body)]) + body


class Message:
    __slots__ = ("addr", "num", "type", "params")

    def __init__(self, addr, num, mtype, params):
        self.addr = addr      # tuple, () = interface itself
        self.num = num
        self.type = mtype
        self.params = params  # bytes

    def __repr__(self):
        return describe(self.addr, self.num, self.type, self.params)


def describe(addr, num, mtype, params):
    name = MSG_NAMES.get(mtype, "MSG_?")
    a = ".".join(str(x) for x in addr) if addr else "0"
    return "[%s] #%d %s(0x%02x) %s" % (a, num, name, mtype, bytes(params).hex(" "))


def parse_messages(content):
    """content: unescaped packet without crc. Returns list of Message (stops at a bad one)."""
    msgs = []
    i = 0
    while i < len(content):
        ln = content[i]
        body = content[i + 1:i + 1 + ln]
        if ln < 3 or len(body) < ln:
            raise ValueError("bad message length %d at %d" % (ln, i))
        addr = []
        j = 0
        while j < len(body) and body[j] != 0:
            addr.append(body[j])
            j += 1
            if j > 4:
                raise ValueError("address too long")
        j += 1  # the terminating 0
        if j + 2 > len(body):
            raise ValueError("message too short")
        msgs.append(Message(tuple(addr), body[j], body[j + 1], bytes(body[j + 2:])))
        i += 1 + ln
    return msgs


# --------------------------------------------------------------------------
# Log
# --------------------------------------------------------------------------

class Log:
    def __init__(self, path):
        self.f = None
        if path == "-":
            self.f = sys.stderr
        elif path:
            self.f = open(path, "a", buffering=1)

    def __call__(self, text):
        if self.f:
            self.f.write("%s %s\n" % (time.strftime("%H:%M:%S"), text))
            self.f.flush()


# --------------------------------------------------------------------------
# Nodes
# --------------------------------------------------------------------------

class Node:
    """One BiDiB node and its kept state. Subclasses add features and handlers."""

    def __init__(self, bus, addr, uid, sw_version, p_version, product_name, features, user_name=""):
        self.bus = bus
        self.addr = addr                      # tuple of local addresses, () = interface
        self.uid = bytes(uid)                 # 7 bytes: class, classx, vendor, product id (4)
        assert len(self.uid) == 7
        self.sw_version = bytes(sw_version)   # 3 bytes as sent: sub, minor, major (1.2.3 -> 3,2,1)
        self.p_version = bytes(p_version)     # 2 bytes as sent: minor, major (0.8 -> 8,0)
        self.features = dict(features)        # feature number -> value
        self.strings = {(0, 0): product_name, (0, 1): user_name}
        self.enabled = False
        self.identify = 0
        self.error = 0                        # last error code for MSG_SYS_GET_ERROR
        self.msg_num = 0                      # last used upstream MSG_NUM
        self.feature_iter = None              # list of feature numbers still to send
        self.handlers = {
            MSG_SYS_GET_MAGIC: self.on_get_magic,
            MSG_SYS_GET_P_VERSION: self.on_get_p_version,
            MSG_SYS_ENABLE: self.on_enable,
            MSG_SYS_DISABLE: self.on_disable,
            MSG_SYS_GET_UNIQUE_ID: self.on_get_unique_id,
            MSG_SYS_GET_SW_VERSION: self.on_get_sw_version,
            MSG_SYS_PING: self.on_ping,
            MSG_SYS_IDENTIFY: self.on_identify,
            MSG_SYS_RESET: self.on_reset,
            MSG_GET_PKT_CAPACITY: self.on_get_pkt_capacity,
            MSG_SYS_GET_ERROR: self.on_get_error,
            MSG_FEATURE_GETALL: self.on_feature_getall,
            MSG_FEATURE_GETNEXT: self.on_feature_getnext,
            MSG_FEATURE_GET: self.on_feature_get,
            MSG_FEATURE_SET: self.on_feature_set,
            MSG_STRING_GET: self.on_string_get,
            MSG_STRING_SET: self.on_string_set,
        }

    # ---- plumbing ----
    @property
    def local_addr(self):
        return self.addr[-1] if self.addr else 0

    @property
    def product_name(self):
        return self.strings[(0, 0)]

    def next_num(self):
        self.msg_num = self.msg_num + 1 if self.msg_num < 255 else 1
        return self.msg_num

    def send(self, mtype, *params, num=None):
        """Send one message upstream from this node. params: ints and/or bytes."""
        data = bytearray()
        for p in params:
            if isinstance(p, int):
                data.append(p & 0xFF)
            else:
                data += bytes(p)
        if num is None:
            num = self.next_num()
        self.bus.send_message(self.addr, num, mtype, bytes(data))

    def handle(self, msg):
        h = self.handlers.get(msg.type)
        if h is None:
            self.bus.log("ignored (no handler in %s): %r" % (self.product_name, msg))
            return
        h(msg)

    def reset_counters(self):
        self.msg_num = 0
        self.feature_iter = None

    # ---- system messages ----
    def on_get_magic(self, msg):
        self.reset_counters()
        self.send(MSG_SYS_MAGIC, BIDIB_MAGIC & 0xFF, BIDIB_MAGIC >> 8, num=0)

    def on_get_p_version(self, msg):
        self.send(MSG_SYS_P_VERSION, self.p_version)

    def on_enable(self, msg):
        self.enabled = True

    def on_disable(self, msg):
        self.enabled = False

    def on_get_unique_id(self, msg):
        self.send(MSG_SYS_UNIQUE_ID, self.uid)

    def on_get_sw_version(self, msg):
        self.send(MSG_SYS_SW_VERSION, self.sw_version)

    def on_ping(self, msg):
        self.send(MSG_SYS_PONG, msg.params[:1] or b"\x00")

    def on_identify(self, msg):
        self.identify = msg.params[0] if msg.params else 0
        self.send(MSG_SYS_IDENTIFY_STATE, self.identify)

    def on_reset(self, msg):
        self.reset_counters()
        self.enabled = False

    def on_get_pkt_capacity(self, msg):
        self.send(MSG_PKT_CAPACITY, PKT_CAPACITY)

    def on_get_error(self, msg):
        self.send(MSG_SYS_ERROR, self.error)
        self.error = 0

    # ---- features ----
    def on_feature_getall(self, msg):
        self.feature_iter = sorted(self.features)
        self.send(MSG_FEATURE_COUNT, len(self.feature_iter))

    def on_feature_getnext(self, msg):
        if self.feature_iter:
            num = self.feature_iter.pop(0)
            self.send(MSG_FEATURE, num, self.features[num])
        else:
            self.feature_iter = None
            self.send(MSG_FEATURE_NA, 255)

    def on_feature_get(self, msg):
        num = msg.params[0] if msg.params else 255
        if num in self.features:
            self.send(MSG_FEATURE, num, self.features[num])
        else:
            self.send(MSG_FEATURE_NA, num)

    def on_feature_set(self, msg):
        if len(msg.params) < 2:
            return
        num, val = msg.params[0], msg.params[1]
        if num in self.features:
            self.features[num] = self.accept_feature(num, val)
            self.send(MSG_FEATURE, num, self.features[num])
        else:
            self.send(MSG_FEATURE_NA, num)

    def accept_feature(self, num, val):
        """Value the node keeps for FEATURE_SET (override to clamp / refuse)."""
        return val

    # ---- strings ----
    def send_string(self, ns, sid):
        text = self.strings.get((ns, sid), "")
        raw = text.encode("latin-1", "replace")[:STRING_MAX]
        self.send(MSG_STRING, ns, sid, len(raw), raw)

    def on_string_get(self, msg):
        if len(msg.params) < 2:
            return
        self.send_string(msg.params[0], msg.params[1])

    def on_string_set(self, msg):
        if len(msg.params) < 3:
            return
        ns, sid, size = msg.params[0], msg.params[1], msg.params[2]
        text = msg.params[3:3 + size].decode("latin-1")[:STRING_MAX]
        # namespace 0: id 0 (product name) is read-only, id 1 (user name) settable
        if (ns, sid) != (0, 0):
            self.strings[(ns, sid)] = text
        self.send_string(ns, sid)


class InterfaceNode(Node):
    """The interface (local address 0): keeps the node table of itself and the nodes behind it."""

    def __init__(self, bus):
        super().__init__(
            bus, (),
            uid=[CLASS_BRIDGE | CLASS_DCC_MAIN | CLASS_DCC_PROG | CLASS_BOOSTER, 0x00, 13,
                 0x78, 0x00, 0x00, 0x01],
            sw_version=[0, 1, 1],     # 1.1.0
            p_version=[8, 0],         # 0.8
            product_name="BiDiB-IF-Standin",
            features={
                FEATURE_BST_VOLT_ADJUSTABLE: 0,
                FEATURE_BST_VOLT: 16,
                FEATURE_BST_CUTOUT_AVAIALABLE: 1,
                FEATURE_BST_CUTOUT_ON: 1,
                FEATURE_BST_AMPERE_ADJUSTABLE: 0,
                FEATURE_GEN_SPYMODE: 0,
                FEATURE_GEN_WATCHDOG: 0,
                FEATURE_GEN_DRIVE_ACK: 1,
                FEATURE_GEN_SWITCH_ACK: 1,
                FEATURE_GEN_POM_REPEAT: 3,
                FEATURE_GEN_DRIVE_BUS: 1,
                FEATURE_GEN_START_STATE: 0,
                FEATURE_STRING_SIZE: STRING_MAX,
                FEATURE_RELEVANT_PID_BITS: 16,
            })
        self.children = {}            # local address -> Node
        self.present = set()          # local addresses of children currently in the table
        self.table_version = 1
        self.table_iter = None        # snapshot being sent by MSG_NODETAB_GETNEXT
        self.pending_change = None    # (version, mtype, params, deadline) waiting for an ACK
        self.handlers.update({
            MSG_NODETAB_GETALL: self.on_nodetab_getall,
            MSG_NODETAB_GETNEXT: self.on_nodetab_getnext,
            MSG_NODE_CHANGED_ACK: self.on_node_changed_ack,
        })

    def add_child(self, node):
        self.children[node.local_addr] = node
        self.present.add(node.local_addr)

    def table(self):
        entries = [(0, self.uid)]
        for a in sorted(self.present):
            entries.append((a, self.children[a].uid))
        return entries

    def bump_version(self):
        self.table_version = self.table_version + 1 if self.table_version < 255 else 1

    # ---- node table ----
    def on_nodetab_getall(self, msg):
        self.table_iter = self.table()
        self.send(MSG_NODETAB_COUNT, len(self.table_iter))

    def on_nodetab_getnext(self, msg):
        if self.table_iter:
            a, uid = self.table_iter.pop(0)
            self.send(MSG_NODETAB, self.table_version, a, uid)
        else:
            self.table_iter = None
            self.send(MSG_NODE_NA, 255)

    def on_node_changed_ack(self, msg):
        v = msg.params[0] if msg.params else None
        if self.pending_change and v == self.pending_change[0]:
            self.pending_change = None

    def on_reset(self, msg):
        # a reset of the interface restarts the whole system behind it
        super().on_reset(msg)
        self.table_iter = None
        self.pending_change = None
        for n in self.children.values():
            n.reset_counters()
            n.enabled = False

    def on_enable(self, msg):
        super().on_enable(msg)
        for n in self.children.values():
            n.enabled = True

    def on_disable(self, msg):
        super().on_disable(msg)
        for n in self.children.values():
            n.enabled = False

    # ---- node lost / new (stdin commands) ----
    def lose(self, a):
        if a not in self.present:
            return "ERR node %d is not in the table" % a
        self.present.discard(a)
        self.bump_version()
        self.announce(MSG_NODE_LOST, a)
        return "OK lost %d (table version %d)" % (a, self.table_version)

    def add(self, a):
        if a not in self.children:
            return "ERR no node %d" % a
        if a in self.present:
            return "ERR node %d is already in the table" % a
        node = self.children[a]
        node.reset_counters()       # the node restarted
        node.enabled = self.enabled
        self.present.add(a)
        self.bump_version()
        self.announce(MSG_NODE_NEW, a)
        return "OK added %d (table version %d)" % (a, self.table_version)

    def announce(self, mtype, a):
        params = bytes([self.table_version, a]) + self.children[a].uid
        self.send(mtype, params)
        self.pending_change = [self.table_version, mtype, params, time.monotonic() + RESEND_AFTER]

    def tick(self, now):
        """Resend MSG_NODE_LOST/NEW once if no MSG_NODE_CHANGED_ACK came."""
        pc = self.pending_change
        if pc and now >= pc[3]:
            self.bus.log("no MSG_NODE_CHANGED_ACK for version %d: sending once more" % pc[0])
            self.send(pc[1], pc[2])
            self.pending_change = None

    def next_deadline(self):
        return self.pending_change[3] if self.pending_change else None


class LightPortNode(Node):
    """Port node at address 1: switch / light / servo ports and macros."""

    def __init__(self, bus, addr):
        super().__init__(
            bus, addr,
            uid=[CLASS_SWITCH | CLASS_ACCESSORY, 0x00, 13, 0x79, 0x00, 0x00, 0x02],
            sw_version=[0, 2, 1],     # 1.2.0
            p_version=[8, 0],
            product_name="LightPortNode",
            features={
                FEATURE_ACCESSORY_COUNT: 0,
                FEATURE_CTRL_INPUT_COUNT: 0,
                FEATURE_CTRL_INPUT_NOTIFY: 0,
                FEATURE_CTRL_SWITCH_COUNT: 8,
                FEATURE_CTRL_LIGHT_COUNT: 8,
                FEATURE_CTRL_SERVO_COUNT: 4,
                FEATURE_CTRL_SOUND_COUNT: 0,
                FEATURE_CTRL_MOTOR_COUNT: 0,
                FEATURE_CTRL_ANALOGOUT_COUNT: 0,
                FEATURE_CTRL_STRETCH_DIMM: 1,
                FEATURE_CTRL_BACKLIGHT_COUNT: 0,
                FEATURE_CTRL_MAC_LEVEL: 2,
                FEATURE_CTRL_MAC_SAVE: 1,
                FEATURE_CTRL_MAC_COUNT: 8,
                FEATURE_CTRL_MAC_SIZE: 30,
                FEATURE_CTRL_MAC_START_MAN: 1,
                FEATURE_CTRL_MAC_START_DCC: 0,
                FEATURE_CTRL_PORT_QUERY_AVAILABLE: 1,
                FEATURE_SWITCH_CONFIG_AVAILABLE: 1,
                FEATURE_CTRL_PORT_FLAT_MODEL: 0,           # 0: ports addressed by type + number
                FEATURE_CTRL_PORT_FLAT_MODEL_EXTENDED: 0,
                FEATURE_STRING_SIZE: STRING_MAX,
            })


class TurntableNode(Node):
    """Stepper / turntable node at address 2: one accessory, one occupancy section."""

    def __init__(self, bus, addr):
        super().__init__(
            bus, addr,
            uid=[CLASS_ACCESSORY | CLASS_OCCUPANCY, 0x00, 13, 0x7A, 0x00, 0x00, 0x03],
            sw_version=[0, 3, 1],     # 1.3.0
            p_version=[8, 0],
            product_name="TurntableNode",
            features={
                FEATURE_BM_SIZE: 1,
                FEATURE_BM_ON: 1,
                FEATURE_BM_SECACK_AVAILABLE: 0,
                FEATURE_BM_SECACK_ON: 0,
                FEATURE_BM_CURMEAS_AVAILABLE: 0,
                FEATURE_BM_ADDR_DETECT_AVAILABLE: 0,
                FEATURE_BM_ADDR_DETECT_ON: 0,
                FEATURE_BM_ADDR_AND_DIR: 0,
                FEATURE_ACCESSORY_COUNT: 1,
                FEATURE_ACCESSORY_SURVEILLED: 0,
                FEATURE_ACCESSORY_MACROMAPPED: 0,
                FEATURE_STRING_SIZE: STRING_MAX,
            })


# --------------------------------------------------------------------------
# Bus: routes packets to nodes, collects answers
# --------------------------------------------------------------------------

class Bus:
    def __init__(self, log, pack=False):
        self.log = log
        self.pack = pack              # True: answers to one packet go out in one packet
        self.transport = None         # object with send_packet(content)
        self.out = []                 # messages waiting to be sent
        self.interface = InterfaceNode(self)
        self.interface.add_child(LightPortNode(self, (1,)))
        self.interface.add_child(TurntableNode(self, (2,)))

    def send_message(self, addr, num, mtype, params):
        self.log("OUT " + describe(addr, num, mtype, params))
        self.out.append(build_message(addr, num, mtype, params))
        if not self.collecting:
            self.flush()

    collecting = False

    def flush(self):
        msgs, self.out = self.out, []
        if not msgs:
            return
        if self.pack:
            chunk = b""
            for m in msgs:
                if chunk and len(chunk) + len(m) > PKT_CAPACITY:
                    self.transport.send_packet(chunk)
                    chunk = b""
                chunk += m
            if chunk:
                self.transport.send_packet(chunk)
        else:
            for m in msgs:
                self.transport.send_packet(m)

    def receive_packet(self, raw):
        """raw: bytes between two frame bytes (still escaped)."""
        data = unescape(raw)
        if data is None or len(data) < 2:
            self.log("DROP short/broken packet: %s" % raw.hex(" "))
            return
        if crc8(data) != 0:
            self.log("DROP bad crc: %s" % data.hex(" "))
            return
        try:
            msgs = parse_messages(data[:-1])
        except ValueError as e:
            self.log("DROP %s: %s" % (e, data.hex(" ")))
            return
        self.collecting = True
        try:
            for m in msgs:
                self.log("IN  %r" % m)
                self.route(m)
        finally:
            self.collecting = False
        self.flush()

    def route(self, msg):
        iface = self.interface
        if not msg.addr:
            iface.handle(msg)
            return
        a = msg.addr[0]
        if len(msg.addr) == 1 and a in iface.present:
            iface.children[a].handle(msg)
        else:
            self.log("node %s not present: MSG_NODE_NA" % ".".join(map(str, msg.addr)))
            iface.send(MSG_NODE_NA, a)

    def command(self, line):
        parts = line.split()
        if not parts:
            return None
        cmd = parts[0].lower()
        try:
            if cmd in ("lose", "add") and len(parts) == 2:
                a = int(parts[1], 0)
                return self.interface.lose(a) if cmd == "lose" else self.interface.add(a)
            if cmd == "list":
                rows = ["table version %d" % self.interface.table_version]
                rows.append("  0 %s %s" % (self.interface.uid.hex(), self.interface.product_name))
                for a, n in sorted(self.interface.children.items()):
                    rows.append("  %d %s %s%s" % (a, n.uid.hex(), n.product_name,
                                                  "" if a in self.interface.present else " (lost)"))
                return "\n".join(rows)
            if cmd == "quit":
                raise SystemExit(0)
        except ValueError:
            pass
        return "ERR unknown command: %s (lose N | add N | list | quit)" % line.strip()


# --------------------------------------------------------------------------
# Transport: pseudo-terminal
# --------------------------------------------------------------------------

class PtyTransport:
    def __init__(self, bus, log):
        self.bus = bus
        self.log = log
        self.master, slave = os.openpty()
        self.slave_name = os.ttyname(slave)
        tty.setraw(slave)             # raw mode stays with the pty for later openers
        os.close(slave)               # clients open it by name; we keep only the master
        fl = fcntl.fcntl(self.master, fcntl.F_GETFL)
        fcntl.fcntl(self.master, fcntl.F_SETFL, fl | os.O_NONBLOCK)
        self.inbuf = bytearray()
        self.outbuf = bytearray()
        self.hup_until = 0.0          # no client: leave the master out of poll until then
        self.client = False

    def client_present(self):
        p = select.poll()
        p.register(self.master, select.POLLIN)
        ev = p.poll(0)
        return not (ev and ev[0][1] & select.POLLHUP)

    def send_packet(self, content):
        if not self.client_present():
            # written bytes would wait in the pty for the next client: drop instead
            self.log("no client: dropped %s" % content.hex(" "))
            return
        self.outbuf += frame_packet(content)
        if len(self.outbuf) > 65536:
            self.log("client does not read: output dropped")
            self.outbuf = bytearray()
        self.try_write()

    def try_write(self):
        while self.outbuf:
            try:
                n = os.write(self.master, self.outbuf)
            except OSError as e:
                if e.errno in (errno.EAGAIN, errno.EWOULDBLOCK):
                    return
                self.log("write error %s: output dropped" % e)
                self.outbuf = bytearray()
                return
            del self.outbuf[:n]

    def on_readable(self):
        try:
            data = os.read(self.master, 4096)
        except OSError as e:
            if e.errno == errno.EIO:          # no client has the slave open
                self.set_client(False)
                self.hup_until = time.monotonic() + 0.1
                return
            if e.errno in (errno.EAGAIN, errno.EWOULDBLOCK):
                return
            raise
        if not data:
            self.hup_until = time.monotonic() + 0.1
            return
        self.set_client(True)
        self.inbuf += data
        while True:
            i = self.inbuf.find(FRAME)
            if i < 0:
                break
            raw = bytes(self.inbuf[:i])
            del self.inbuf[:i + 1]
            if raw:
                self.bus.receive_packet(raw)
        if len(self.inbuf) > 4096:
            self.log("DROP %d bytes without frame byte" % len(self.inbuf))
            self.inbuf.clear()

    def on_hup(self):
        self.set_client(False)
        self.hup_until = time.monotonic() + 0.1

    def set_client(self, present):
        if present != self.client:
            self.client = present
            self.log("client %s" % ("connected" if present else "gone"))
            if not present:
                self.inbuf.clear()
                self.outbuf.clear()


# --------------------------------------------------------------------------
# Main loop
# --------------------------------------------------------------------------

def make_links(paths, target):
    made = []
    for p in paths:
        if os.path.islink(p):
            os.unlink(p)
        elif os.path.exists(p):
            raise SystemExit("refusing to replace %s: exists and is not a symlink" % p)
        os.symlink(target, p)
        made.append(p)
    return made


def remove_links(paths, target):
    for p in paths:
        try:
            if os.path.islink(p) and os.readlink(p) == target:
                os.unlink(p)
        except OSError:
            pass


def main():
    ap = argparse.ArgumentParser(description="BiDiB interface stand-in on a pseudo-terminal")
    ap.add_argument("--link", action="append", required=True,
                    help="symlink to create, pointing at the pty (may repeat)")
    ap.add_argument("--log", help="log every message in/out to FILE ('-' = stderr)")
    ap.add_argument("--pack", action="store_true",
                    help="send all answers to one packet in one packet (default: one message a packet)")
    args = ap.parse_args()

    log = Log(args.log)
    bus = Bus(log, pack=args.pack)
    pty = PtyTransport(bus, log)
    bus.transport = pty

    def on_signal(signum, frame):
        raise SystemExit(0)

    signal.signal(signal.SIGTERM, on_signal)
    signal.signal(signal.SIGINT, on_signal)
    signal.signal(signal.SIGHUP, on_signal)

    links = [os.path.abspath(p) for p in args.link]
    try:
        make_links(links, pty.slave_name)
        log("started on %s, links: %s" % (pty.slave_name, " ".join(links)))
        print("READY %s" % pty.slave_name, flush=True)

        stdin_fd = sys.stdin.fileno() if sys.stdin is not None else None
        stdin_buf = b""
        while True:
            now = time.monotonic()
            poller = select.poll()
            watch_master = now >= pty.hup_until
            if watch_master:
                poller.register(pty.master, select.POLLIN | (select.POLLOUT if pty.outbuf else 0))
            if stdin_fd is not None:
                poller.register(stdin_fd, select.POLLIN)
            timeout = 1.0
            if not watch_master:
                timeout = min(timeout, pty.hup_until - now)
            dl = bus.interface.next_deadline()
            if dl is not None:
                timeout = min(timeout, dl - now)
            events = poller.poll(max(0, int(timeout * 1000) + 1))
            for fd, ev in events:
                if fd == pty.master:
                    if ev & select.POLLIN:
                        pty.on_readable()
                    elif ev & (select.POLLHUP | select.POLLERR):
                        pty.on_hup()
                    if ev & select.POLLOUT:
                        pty.try_write()
                elif fd == stdin_fd:
                    try:
                        chunk = os.read(stdin_fd, 1024)
                    except OSError:
                        chunk = b""
                    if not chunk:
                        stdin_fd = None       # EOF (e.g. </dev/null): keep serving
                        continue
                    stdin_buf += chunk
                    while b"\n" in stdin_buf:
                        line, stdin_buf = stdin_buf.split(b"\n", 1)
                        line = line.decode("utf-8", "replace")
                        log("CMD " + line.strip())
                        reply = bus.command(line)
                        if reply:
                            try:
                                print(reply, flush=True)
                            except OSError:
                                pass
            bus.interface.tick(time.monotonic())
    except SystemExit as e:
        code = e.code
    finally:
        remove_links(links, pty.slave_name)
        log("stopped")
    return code or 0


if __name__ == "__main__":
    sys.exit(main())
