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
#                            [--udp PORT] [--xpressnet PATH]
#
# Prints "READY <slave-name>" on stdout once the links exist. Control commands
# on stdin, one a line:
#   lose N   node at local address N leaves  -> interface sends MSG_NODE_LOST
#   add N    node at local address N returns -> interface sends MSG_NODE_NEW
#   list     print the node table on stdout
#   quit     stop (links are removed)
# The sections below (one per job) add options and commands; each says which.
# stdin at EOF (e.g. </dev/null) is fine: it keeps serving until SIGTERM/SIGINT.
#
# Adding messages later: a node class registers handlers in its `handlers` dict
# (msg_type -> method(msg)); a handler answers with self.send(MSG_TYPE, params...).
# Spontaneous messages (events) use the same self.send(); bus.after(sec, fn) delays one.
# A section plugs in through NODE_HOOKS, COMMANDS, ARG_HOOKS and START_HOOKS, so it can be
# dropped as a whole.

import argparse
import errno
import fcntl
import heapq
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
# Plug-in points for the sections at the end of the file
# --------------------------------------------------------------------------

NODE_HOOKS = []    # (node class, fn(node)): run for each node of that class when the bus is built
COMMANDS = {}      # stdin command word -> fn(bus, args list) returning the reply text
ARG_HOOKS = []     # fn(argparse parser): add options
START_HOOKS = []   # fn(bus, args): after the bus and its pty exist (open more links/sockets)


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
        try:
            h(msg)
        except (IndexError, ValueError, KeyError) as e:   # a malformed message must not stop the stand-in
            self.bus.log("ignored (%s: %s): %r" % (type(e).__name__, e, msg))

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
        self.transport = None         # object with send_packet(content): the one last heard from
        self.out = []                 # messages waiting to be sent
        self.timers = []              # heap of (when, seq, fn), see after()
        self.timer_seq = 0
        self.pollers = []             # what the main loop watches: fd, poll_mask(now), deadline(), on_event(ev)
        self.cleanups = []            # fn() run at exit
        self.interface = InterfaceNode(self)
        self.interface.add_child(LightPortNode(self, (1,)))
        self.interface.add_child(TurntableNode(self, (2,)))
        for node in [self.interface] + list(self.interface.children.values()):
            for cls, fn in NODE_HOOKS:
                if isinstance(node, cls):
                    fn(node)

    def after(self, delay, fn):
        """Runs fn() from the main loop after delay seconds (answers that take time)."""
        self.timer_seq += 1
        heapq.heappush(self.timers, (time.monotonic() + delay, self.timer_seq, fn))

    def run_timers(self, now):
        while self.timers and self.timers[0][0] <= now:
            heapq.heappop(self.timers)[2]()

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

    def receive_packet(self, raw, transport=None):
        """raw: bytes between two frame bytes (still escaped); answers go back by transport."""
        if transport is not None:
            self.transport = transport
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
            if cmd in COMMANDS:
                return COMMANDS[cmd](self, parts[1:])
        except (ValueError, IndexError, KeyError):
            pass
        return "ERR unknown command: %s (%s)" % (line.strip(), " | ".join(["lose N", "add N", "list", "quit"] + sorted(COMMANDS)))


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
        self.fd = self.master

    def poll_mask(self, now):
        if now < self.hup_until:
            return 0
        return select.POLLIN | (select.POLLOUT if self.outbuf else 0)

    def deadline(self):
        return self.hup_until if self.hup_until > time.monotonic() else None

    def on_event(self, ev):
        if ev & select.POLLIN:
            self.on_readable()
        elif ev & (select.POLLHUP | select.POLLERR):
            self.on_hup()
        if ev & select.POLLOUT:
            self.try_write()

    def client_present(self):
        p = select.poll()
        p.register(self.master, select.POLLIN)
        ev = p.poll(0)
        return not (ev and ev[0][1] & select.POLLHUP)

    def send_packet(self, content):
        self.write(frame_packet(content))

    def write(self, data):
        if not self.client_present():
            # written bytes would wait in the pty for the next client: drop instead
            self.log("no client: dropped %s" % data.hex(" "))
            return
        self.outbuf += data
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
        self.feed(data)

    def feed(self, data):
        self.inbuf += data
        while True:
            i = self.inbuf.find(FRAME)
            if i < 0:
                break
            raw = bytes(self.inbuf[:i])
            del self.inbuf[:i + 1]
            if raw:
                self.bus.receive_packet(raw, self)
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


# ==========================================================================
# Sections, one per job (each can be dropped as a whole)
# ==========================================================================

# --------------------------------------------------------------------------
# Section 1: the same nodes on UDP, as 003 BiDiBNetUDPClientHandler talks to them.
#   option --udp PORT (the program uses 62875): socket on 127.0.0.1:PORT.
# A datagram is a 4-byte header (session key hi/lo, sequence hi/lo) and then one packet
# framed as on the serial line (FE ... FE). The stand-in answers the last sender with the key
# it sent and its own sequence counter (0, 1, 2, ... from each new sender on, as the client
# expects).
# A datagram whose bytes 4..6 are FE FE FE only closes / keeps the link and is not answered.
# --------------------------------------------------------------------------

import socket


class UdpTransport:
    def __init__(self, bus, port):
        self.bus = bus
        self.sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
        self.sock.bind(("127.0.0.1", port))
        self.sock.setblocking(False)
        self.fd = self.sock.fileno()
        self.peer = None
        self.key = 0
        self.seq = 0

    def poll_mask(self, now):
        return select.POLLIN

    def deadline(self):
        return None

    def on_event(self, ev):
        try:
            data, peer = self.sock.recvfrom(2048)
        except OSError:
            return
        if len(data) < 5 or data[4:7] == bytes([FRAME] * 3):
            return
        if peer != self.peer:
            self.bus.log("udp client %s:%d" % peer)
            self.peer, self.seq = peer, 0
        self.key = (data[0] << 8) | data[1]
        for raw in bytes(data[4:]).split(bytes([FRAME])):
            if raw:
                self.bus.receive_packet(raw, self)

    def send_packet(self, content):
        if self.peer is None:
            return
        head = bytes([self.key >> 8, self.key & 0xFF, self.seq >> 8, self.seq & 0xFF])
        self.seq = (self.seq + 1) & 0xFFFF
        try:
            self.sock.sendto(head + frame_packet(content), self.peer)
        except OSError as e:
            self.bus.log("udp send failed: %s" % e)


ARG_HOOKS.append(lambda ap: ap.add_argument("--udp", type=int, metavar="PORT",
                                            help="also serve the nodes on UDP 127.0.0.1:PORT"))


def _udp_start(bus, args):
    if args.udp:
        udp = UdpTransport(bus, args.udp)
        bus.pollers.append(udp)
        bus.cleanups.append(udp.sock.close)


START_HOOKS.append(_udp_start)


# --------------------------------------------------------------------------
# Section 2: firmware update of each node.
# MSG_FW_UPDATE_OP: 0 ENTER (unique id), 1 EXIT, 2 SETDEST (0 flash, 1 eeprom), 3 DATA (one line
# of an Intel hex file, ASCII), 4 DONE; answered by MSG_FW_UPDATE_STAT (status, timeout):
# 0 READY, 1 EXIT, 2 DATA (send the next line), 255 ERROR (timeout byte = error code).
# The node's memory keeps each destination's lines; ENTER erases nothing, a SETDEST begins new
# lines for that destination only. After EXIT with data the node reports a raised software
# version (sub version + 1).
#   stdin: fw N   the firmware state of node N (version, lines kept per destination)
# --------------------------------------------------------------------------

MSG_FW_UPDATE_OP = 0x0F
MSG_FW_UPDATE_STAT = 0x8F
FEATURE_FW_UPDATE_MODE = 254
FW_READY, FW_EXIT, FW_DATA, FW_ERROR = 0, 1, 2, 0xFF
FW_ERR_NO_DEST, FW_ERR_RECORD, FW_ERR_ADDR, FW_ERR_CHECKSUM, FW_ERR_SIZE = 1, 2, 3, 4, 5


def fw_line_error(text):
    """0 if text is one good Intel hex record, else the update error code."""
    text = text.strip()
    if not text.startswith(":"):
        return FW_ERR_RECORD
    try:
        rec = bytes.fromhex(text[1:])
    except ValueError:
        return FW_ERR_RECORD
    if len(rec) < 5 or len(rec) != rec[0] + 5:
        return FW_ERR_SIZE
    if sum(rec) & 0xFF:
        return FW_ERR_CHECKSUM
    return FW_ERR_RECORD if rec[3] > 5 else 0


def fw_op(node, msg):
    p = msg.params
    op = p[0] if p else 0xFF
    fw = node.fw_session

    def stat(status, timeout=0):
        node.send(MSG_FW_UPDATE_STAT, status, timeout)

    if op == 0:
        if bytes(p[1:8]) != node.uid:
            node.bus.log("FW ENTER with another unique id: ignored")
            return
        node.fw_session = {"dest": None, "data": False}
        stat(FW_READY)
    elif fw is None:
        node.bus.log("FW op %d outside update mode: ignored" % op)
    elif op == 2:
        dest = p[1] if len(p) > 1 else 0xFF
        if dest not in (0, 1):
            stat(FW_ERROR, FW_ERR_NO_DEST)
            return
        fw["dest"] = dest
        node.fw_data[dest] = []
        stat(FW_DATA)
    elif op == 3:
        line = bytes(p[1:]).decode("ascii", "replace")
        err = FW_ERR_NO_DEST if fw["dest"] is None else fw_line_error(line)
        if err:
            stat(FW_ERROR, err)
            return
        node.fw_data[fw["dest"]].append(line.strip())
        fw["data"] = True
        stat(FW_DATA)
    elif op == 4:
        fw["dest"] = None
        stat(FW_READY)
    elif op == 1:
        stat(FW_EXIT)
        node.fw_session = None
        if fw["data"]:
            sub, minor, major = node.sw_version
            node.sw_version = bytes([(sub + 1) & 0xFF, minor, major])
            node.bus.log("FW update of %s done: version %d.%d.%d" % (node.product_name, major, minor, (sub + 1) & 0xFF))


def _fw_init(node):
    node.features[FEATURE_FW_UPDATE_MODE] = 1
    node.fw_session = None     # None: not in update mode
    node.fw_data = {}          # destination -> hex lines, kept until a SETDEST for it
    node.handlers[MSG_FW_UPDATE_OP] = lambda m: fw_op(node, m)


def _fw_command(bus, args):
    a = int(args[0], 0)
    node = bus.interface if a == 0 else bus.interface.children[a]
    v = node.sw_version
    return "fw %d: version %d.%d.%d, %s, lines %s" % (
        a, v[2], v[1], v[0], "updating" if node.fw_session else "idle",
        " ".join("dest%d=%d" % (d, len(l)) for d, l in sorted(node.fw_data.items())) or "none")


NODE_HOOKS.append((Node, _fw_init))
COMMANDS["fw"] = _fw_command


# --------------------------------------------------------------------------
# Section 3: vendor CVs of each node.
# MSG_VENDOR_ENABLE (unique id) -> MSG_VENDOR_ACK 1 (0 for another id); MSG_VENDOR_DISABLE ->
# MSG_VENDOR_ACK 0; in vendor mode MSG_VENDOR_GET (len, name) -> MSG_VENDOR (len, name, len,
# value) and MSG_VENDOR_SET (len, name, len, value) stores a value of 0..255 for a CV the node
# has and answers MSG_VENDOR with the value kept. An unknown CV (or no vendor mode) answers an
# empty value. Names and values are ASCII numbers.
#   stdin: cv N NAME [VALUE]   show / set a vendor CV of node N
# The turntable's CVs are laid out for 007 StepControlForm (its CV definition file names them):
#   81 actual_aspect, 82 tabletype (1 round, 0 linear), 83 need_homing, 84..87 top (steps of a
#   turn, long, LSB first), 90..93 step_position (long), 94 speed, 95 accel, 96 decel;
#   stop i (0..47): 100+5i target_polarity_i, 101+5i..104+5i target_position_i (LSB first);
#   a position of 65535 or more ends the stop list.
# --------------------------------------------------------------------------

MSG_VENDOR_ENABLE = 0x14
MSG_VENDOR_DISABLE = 0x15
MSG_VENDOR_SET = 0x16
MSG_VENDOR_GET = 0x17
MSG_VENDOR = 0x93
MSG_VENDOR_ACK = 0x94

TT_CV = {"actual_aspect": 81, "tabletype": 82, "need_homing": 83, "top": 84,
         "step_position": 90, "speed": 94, "accel": 95, "decel": 96}
TT_STOP_CV = 100          # + 5 * stop: polarity, then 4 position bytes
TT_STOPS = [0, 400, 800, 1600, 2000, 2400]    # seeded stop positions (steps), the rest 65535


def put_long(cvs, cv, value, n=4):
    for i in range(n):
        cvs[str(cv + i)] = str((value >> (8 * i)) & 0xFF)


def get_long(cvs, cv, n=4):
    return sum(int(cvs.get(str(cv + i), "0")) << (8 * i) for i in range(n))


def _turntable_cvs():
    cvs = {str(TT_CV["actual_aspect"]): "0", str(TT_CV["tabletype"]): "1", str(TT_CV["need_homing"]): "0",
           str(TT_CV["speed"]): "100", str(TT_CV["accel"]): "20", str(TT_CV["decel"]): "20"}
    put_long(cvs, TT_CV["top"], 3200)
    put_long(cvs, TT_CV["step_position"], 0)
    for i in range(48):
        cvs[str(TT_STOP_CV + 5 * i)] = "1" if i == 3 else "0"
        put_long(cvs, TT_STOP_CV + 5 * i + 1, TT_STOPS[i] if i < len(TT_STOPS) else 65535)
    return cvs


VENDOR_CVS = {
    "LightPortNode": {"1": "13", "2": "121", "3": "1", "10": "0", "11": "50", "12": "100", "13": "20"},
    "TurntableNode": _turntable_cvs(),
}


def vendor_on_enable(node, msg):
    node.vendor_mode = bytes(msg.params[:7]) == node.uid
    node.send(MSG_VENDOR_ACK, 1 if node.vendor_mode else 0)


def vendor_on_disable(node, msg):
    node.vendor_mode = False
    node.send(MSG_VENDOR_ACK, 0)


def vendor_strings(params):
    """(name, value or None) from len-prefixed ASCII strings."""
    n = params[0] if params else 0
    name = bytes(params[1:1 + n]).decode("latin-1")
    rest = params[1 + n:]
    value = bytes(rest[1:1 + rest[0]]).decode("latin-1") if rest else None
    return name, value


def vendor_reply(node, name):
    value = node.cvs.get(name, "") if node.vendor_mode else ""
    raw_n, raw_v = name.encode("latin-1"), value.encode("latin-1")
    node.send(MSG_VENDOR, len(raw_n), raw_n, len(raw_v), raw_v)


def vendor_set(node, name, value):
    """Stores value if the node has the CV and value is 0..255; returns True if kept."""
    if name in node.cvs and value is not None and value.isdigit() and int(value) <= 255:
        node.cvs[name] = str(int(value))
        return True
    return False


def vendor_on_get(node, msg):
    vendor_reply(node, vendor_strings(msg.params)[0])


def vendor_on_set(node, msg):
    name, value = vendor_strings(msg.params)
    if node.vendor_mode:
        vendor_set(node, name, value)
    vendor_reply(node, name)


def _vendor_init(node):
    node.cvs = dict(VENDOR_CVS.get(type(node).__name__, {}))
    node.vendor_mode = False
    for mtype, fn in ((MSG_VENDOR_ENABLE, vendor_on_enable), (MSG_VENDOR_DISABLE, vendor_on_disable),
                      (MSG_VENDOR_GET, vendor_on_get), (MSG_VENDOR_SET, vendor_on_set)):
        node.handlers[mtype] = (lambda f: lambda m: f(node, m))(fn)


def _cv_command(bus, args):
    a = int(args[0], 0)
    node = bus.interface if a == 0 else bus.interface.children[a]
    if len(args) > 2 and not vendor_set(node, args[1], args[2]):
        return "ERR node %d: CV %s not set to %s" % (a, args[1], args[2])
    return "cv %d %s = %s" % (a, args[1], node.cvs.get(args[1], "(none)"))


NODE_HOOKS.append((Node, _vendor_init))
COMMANDS["cv"] = _cv_command


# --------------------------------------------------------------------------
# Section 4: the interface is a command station with a booster.
# MSG_CS_SET_STATE (0xFF queries) -> MSG_CS_STATE; MSG_BOOST_ON / _OFF / _QUERY ->
# MSG_BOOST_STAT, then MSG_BOOST_DIAGNOSTIC (current, voltage, temperature; also after a
# track state change); FEATURE_BST_AMPERE tells the booster's maximum current. Per DCC
# address a decoder keeps CVs, speed, direction, functions and binary states. MSG_CS_DRIVE ->
# MSG_CS_DRIVE_ACK and, from a decoder on a powered track, MSG_BM_SPEED; MSG_CS_BIN_STATE ->
# MSG_CS_DRIVE_ACK. MSG_CS_POM (by address with the kind in bits 7..6 of ADDR_H, or by
# decoder id when MID != 0) -> MSG_CS_POM_ACK and the decoder's answer: MSG_BM_CV for read /
# write byte / write bit, MSG_BM_XPOM for block reads and xPOM.
# The track is powered in state GO with the booster on; without power no decoder answers.
# Seeded: a loco decoder at address 3 (CV1=3, CV7=42, CV8=13, CV29=6, ...).
#   stdin: loco ADDR   show a decoder's speed, functions and CVs
# --------------------------------------------------------------------------

MSG_BOOST_OFF = 0x30
MSG_BOOST_ON = 0x31
MSG_BOOST_QUERY = 0x32
MSG_CS_SET_STATE = 0x62
MSG_CS_DRIVE = 0x64
MSG_CS_BIN_STATE = 0x66
MSG_CS_POM = 0x67
MSG_BM_CV = 0xA5
MSG_BM_SPEED = 0xA6
MSG_BM_XPOM = 0xA8
MSG_BOOST_STAT = 0xB0
MSG_BOOST_DIAGNOSTIC = 0xB2
MSG_CS_STATE = 0xE1
MSG_CS_DRIVE_ACK = 0xE2
MSG_CS_POM_ACK = 0xE4

CS_OFF, CS_STOP, CS_SOFTSTOP, CS_GO, CS_GO_IGN_WD, CS_PROG, CS_PROGBUSY, CS_BUSY, CS_QUERY = 0, 1, 2, 3, 4, 8, 9, 13, 0xFF
BOOST_OFF, BOOST_ON = 0x00, 0x80
LOCO_CVS = {1: 3, 2: 1, 3: 5, 4: 5, 5: 255, 6: 128, 7: 42, 8: 13, 17: 192, 18: 3, 19: 0, 29: 6}
READ_ONLY_CVS = (7, 8)


class Decoder:
    def __init__(self, kind, addr, cvs=None, did=None):
        self.kind = kind        # 0 loco, 1 accessory, 3 extended accessory (bits 7..6 of ADDR_H)
        self.addr = addr
        self.did = did          # 5 bytes (4 bytes MUN, MID) or None
        self.cvs = dict(cvs) if cvs is not None else None   # None: only a refresh entry, no decoder answers
        self.fmt = 3
        self.speed = 0          # bit 7 direction (1 forward), 0 stop, 2..127 speed
        self.funcs = 0          # bit n = Fn
        self.bins = {}
        self.active = False     # in the refresh of the command station

    def write_cv(self, n, value):
        if n in self.cvs and n not in READ_ONLY_CVS:
            self.cvs[n] = value & 0xFF

    def bit_op(self, n, data):
        """DCC bit manipulation 111K DBBB: K=1 writes bit B as D, K=0 verifies; returns True if equal."""
        bit, d = data & 7, (data >> 3) & 1
        if data & 0x10:
            self.write_cv(n, (self.cvs[n] & ~(1 << bit)) | (d << bit))
        return (self.cvs[n] >> bit) & 1 == d


def enc_current(ma):
    """Booster current in the protocol's coding (1 mA .. 256 mA steps)."""
    for base, step, code in ((5376, 256, 0xC0), (1280, 64, 0x80), (208, 16, 0x40), (16, 4, 0x10)):
        if ma >= base:
            return min(code + (ma - base) // step, 0xFD)
    return ma


class CommandStation:
    def __init__(self, node):
        self.node = node
        self.state = CS_OFF
        self.boost = BOOST_OFF
        self.voltage = 160       # 100 mV
        self.temperature = 32    # deg C
        self.decoders = [Decoder(0, 3, LOCO_CVS)]
        node.features[FEATURE_BST_AMPERE] = enc_current(3000)   # the booster's maximum current
        node.handlers.update({
            MSG_CS_SET_STATE: self.on_set_state,
            MSG_BOOST_ON: self.on_boost,
            MSG_BOOST_OFF: self.on_boost,
            MSG_BOOST_QUERY: self.on_boost,
            MSG_CS_DRIVE: self.on_drive,
            MSG_CS_BIN_STATE: self.on_bin_state,
            MSG_CS_POM: self.on_pom,
        })

    def powered(self):
        return self.state in (CS_GO, CS_GO_IGN_WD) and self.boost == BOOST_ON

    def find(self, kind, addr):
        return next((d for d in self.decoders if d.kind == kind and d.addr == addr and d.addr), None)

    def find_did(self, did):
        return next((d for d in self.decoders if d.did == did), None)

    def current_ma(self):
        if self.boost != BOOST_ON:
            return 0
        moving = sum(1 for d in self.decoders if d.active and d.speed & 0x7F > 1)
        return (40 + 120 * moving) if self.state != CS_OFF else 5

    def send_diagnostic(self):
        on = self.boost == BOOST_ON
        self.node.send(MSG_BOOST_DIAGNOSTIC, 0x00, enc_current(self.current_ma()),
                       0x01, self.voltage if on else 0, 0x02, self.temperature)

    def set_state(self, state):
        self.state = state
        self.node.send(MSG_CS_STATE, self.state)
        self.send_diagnostic()

    def on_set_state(self, msg):
        s = msg.params[0] if msg.params else CS_QUERY
        if s == CS_QUERY:
            self.node.send(MSG_CS_STATE, self.state)
        elif s in (CS_OFF, CS_STOP, CS_SOFTSTOP, CS_GO, CS_GO_IGN_WD, CS_PROG):
            self.set_state(CS_STOP if s == CS_SOFTSTOP else s)
        else:
            self.node.send(MSG_CS_STATE, self.state)

    def on_boost(self, msg):
        if msg.type != MSG_BOOST_QUERY:
            self.boost = BOOST_ON if msg.type == MSG_BOOST_ON else BOOST_OFF
        self.node.send(MSG_BOOST_STAT, self.boost)
        self.send_diagnostic()

    def on_drive(self, msg):
        p = bytes(msg.params).ljust(9, b"\0")
        addr = p[0] | (p[1] << 8)
        d = self.find(0, addr)
        if d is None:
            d = Decoder(0, addr)
            self.decoders.append(d)
        active = p[3]
        d.active = active != 0
        d.fmt = p[2]
        if active & 0x01:
            d.speed = p[4] & 0x80 if p[4] & 0x7F == 1 else p[4]   # emergency stop halts at once
        for bit, value, mask in ((0x02, ((p[5] >> 4) & 1) | ((p[5] & 0x0F) << 1), 0x1F),
                                 (0x04, (p[6] & 0x0F) << 5, 0x0F << 5), (0x08, (p[6] >> 4) << 9, 0x0F << 9),
                                 (0x10, p[7] << 13, 0xFF << 13), (0x20, p[8] << 21, 0xFF << 21)):
            if active & bit:
                d.funcs = (d.funcs & ~mask) | value
        self.node.send(MSG_CS_DRIVE_ACK, p[0], p[1], 1)
        if d.cvs is not None and self.powered():
            kmh = max(0, (d.speed & 0x7F) - 1)
            self.node.send(MSG_BM_SPEED, p[0], p[1], kmh & 0xFF, kmh >> 8)

    def on_bin_state(self, msg):
        p = bytes(msg.params).ljust(5, b"\0")
        d = self.find(0, p[0] | (p[1] << 8))
        if d is not None:
            d.bins[p[2] | (p[3] << 8)] = p[4] & 1
        self.node.send(MSG_CS_DRIVE_ACK, p[0], p[1], 1)

    def on_pom(self, msg):
        p = bytes(msg.params).ljust(13, b"\0")
        if p[4]:
            d = self.find_did(p[0:5])
        else:
            d = self.find(p[1] >> 6, p[0] | ((p[1] & 0x3F) << 8))
        self.node.send(MSG_CS_POM_ACK, p[0:5], 1 if self.powered() else 0)
        if d is None or d.cvs is None or not self.powered():
            return
        op, n = p[5], (p[6] | (p[7] << 8) | (p[8] << 16)) + 1
        ra = bytes([d.addr & 0xFF, (d.addr >> 8) | (d.kind << 6)])
        if op in (0x00, 0x81):                                  # block read: 4 CVs
            if all(n + i in d.cvs for i in range(4)):
                self.node.send(MSG_BM_XPOM, p[0:9], bytes(d.cvs[n + i] for i in range(4)))
            return
        if op in (0x83, 0x87, 0x8B, 0x8F):                      # xPOM write 1..4 bytes
            k = ((op >> 2) & 3) + 1
            for i in range(k):
                if n + i in d.cvs:
                    d.write_cv(n + i, p[9 + i])
            if all(n + i in d.cvs for i in range(k)):
                self.node.send(MSG_BM_XPOM, p[0:9], bytes(d.cvs[n + i] for i in range(k)))
            return
        if n not in d.cvs:
            return                                              # the decoder does not answer
        if op == 0x03:
            d.write_cv(n, p[9])
        elif op in (0x02, 0x82):
            d.bit_op(n, p[9])
        elif op != 0x01:
            return
        if op == 0x82:
            self.node.send(MSG_BM_XPOM, p[0:9], d.cvs[n])
        else:
            self.node.send(MSG_BM_CV, ra, p[6], p[7], d.cvs[n])


def _cs_command(bus, args):
    cs = bus.interface.cs
    d = cs.find(0, int(args[0], 0))
    if d is None:
        return "ERR no decoder at %s" % args[0]
    return "loco %d: speed %d %s, funcs 0x%x, bins %s, cvs %s" % (
        d.addr, d.speed & 0x7F, "fwd" if d.speed & 0x80 else "rev", d.funcs, d.bins,
        " ".join("%d=%d" % kv for kv in sorted((d.cvs or {}).items())))


NODE_HOOKS.append((InterfaceNode, lambda node: setattr(node, "cs", CommandStation(node))))
COMMANDS["loco"] = _cs_command


# --------------------------------------------------------------------------
# Section 5: the programming track of the command station (needs section 4).
# MSG_CS_PROG (opcode, CV_L, CV_H, DATA; 0 break, 1 query, 2 read byte, 3 read/write bit
# 111K DBBB, 4 write byte) on the decoder of the programming track (its own CVs) ->
# MSG_CS_PROG_STATE (state, time, CV_L, CV_H, data): first START (0x01), then after a short
# time OKAY (0x80) with the value, NO_ANSWER (0xC2) for a CV the decoder lacks, VERIFY_FAILED
# (0xC4) for a bit that differs or a read-only CV written; break -> STOPPED (0xC0) and drops
# the commands still waiting (they run one after another); query -> the last state again.
# A command outside the state PROG switches the command station to PROG first (MSG_CS_STATE).
# --------------------------------------------------------------------------

MSG_CS_PROG = 0x6F
MSG_CS_PROG_STATE = 0xEF
PROG_START, PROG_OKAY, PROG_STOPPED, PROG_NO_ANSWER, PROG_VERIFY_FAILED = 0x01, 0x80, 0xC0, 0xC2, 0xC4
PROG_CVS = {1: 3, 2: 2, 3: 8, 4: 6, 5: 200, 6: 100, 7: 31, 8: 13, 17: 192, 18: 3, 28: 3, 29: 2, 105: 44, 106: 1,
            250: 0x78, 251: 0x56, 252: 0x34, 253: 0x12}   # 105/106 user id, 250..253 decoder id


def prog_result(d, op, n, data):
    """(state, data) of a programming-track command on decoder d."""
    if n not in d.cvs:
        return PROG_NO_ANSWER, 0
    if op == 4:
        d.write_cv(n, data)
        return (PROG_OKAY if d.cvs[n] == data else PROG_VERIFY_FAILED), d.cvs[n]
    if op == 3:
        return (PROG_OKAY if d.bit_op(n, data) else PROG_VERIFY_FAILED), data
    return PROG_OKAY, d.cvs[n]


def prog_on_prog(node, msg):
    cs = node.cs
    p = bytes(msg.params).ljust(4, b"\0")
    if p[0] == 0:
        cs.prog_queue = []
        prog_state(cs, (PROG_STOPPED, 0, p[1], p[2], 0))
    elif p[0] == 1:
        node.send(MSG_CS_PROG_STATE, cs.prog_last)
    elif p[0] in (2, 3, 4):
        if cs.state != CS_PROG:
            cs.set_state(CS_PROG)
        cs.prog_queue.append(p)
        if len(cs.prog_queue) == 1:
            prog_next(cs)


def prog_state(cs, st):
    cs.prog_last = st
    cs.node.send(MSG_CS_PROG_STATE, st)


def prog_next(cs):
    """Starts the first waiting command; its result follows after a short time."""
    if not cs.prog_queue:
        return
    p = cs.prog_queue[0]
    prog_state(cs, (PROG_START, 2, p[1], p[2], p[3]))

    def finish():
        if cs.prog_queue and cs.prog_queue[0] is p:
            st, data = prog_result(cs.prog, p[0], (p[1] | (p[2] << 8)) + 1, p[3])
            prog_state(cs, (st, 0, p[1], p[2], data))
            cs.prog_queue.pop(0)
            prog_next(cs)
    cs.node.bus.after(0.15, finish)


def _prog_init(node):
    node.cs.prog = Decoder(0, 3, PROG_CVS)
    node.cs.prog_queue = []         # commands waiting, the first one runs
    node.cs.prog_last = (PROG_STOPPED, 0, 0, 0, 0)
    node.handlers[MSG_CS_PROG] = lambda m: prog_on_prog(node, m)


NODE_HOOKS.append((InterfaceNode, _prog_init))


# --------------------------------------------------------------------------
# Section 6: the port node's ports, macros and accessories.
# Ports (type-based model: TYPE, NUM): 8 switch (0), 8 light (1), 4 servo (2), each with a
# configuration of ENUM -> value bytes (value width from bits 7..6 of the enum), an output state.
#   MSG_LC_CONFIGX_GET (TYPE, NUM) / _GET_ALL ([from TYPE NUM, to TYPE NUM]) -> MSG_LC_CONFIGX
#   (TYPE, NUM, ENUM value ...), MSG_LC_CONFIGX_SET stores the pairs the port has and answers
#   MSG_LC_CONFIGX; old MSG_LC_CONFIG_GET / _SET (TYPE, NUM, 4 values) -> MSG_LC_CONFIG;
#   MSG_LC_OUTPUT (TYPE, NUM, STATE) and MSG_LC_PORT_QUERY -> MSG_LC_STAT (TYPE, NUM, STATE);
#   a port the node lacks -> MSG_LC_NA (TYPE, NUM).
# Macros (8, 30 steps of DELAY, TYPE, NUM, STATE; DELAY 255 with TYPE 255 ends): MSG_LC_MACRO_GET /
#   _SET -> MSG_LC_MACRO; MSG_LC_MACRO_PARA_GET / _SET (1 slowdown, 2 repeat, 3 start time,
#   4 bytes; others 255 x4) -> MSG_LC_MACRO_PARA; MSG_LC_MACRO_HANDLE (0 off, 1 start, 2 query,
#   0xFC restore, 0xFD save, 0xFE delete) -> MSG_LC_MACRO_STATE. A started macro runs its steps
#   on the ports once (delay x slowdown x 20 ms).
# Accessories (4, aspects = entries of the macro map, at most FEATURE_ACCESSORY_MACROMAPPED = 4):
#   MSG_ACCESSORY_SET / _GET ->
#   MSG_ACCESSORY_STATE (ANUM, ASPECT, TOTAL, EXECUTE, WAIT; an unknown aspect sets EXECUTE
#   bit 7 with error 1 in WAIT), a set aspect starts its macro; MSG_ACCESSORY_PARA_SET / _GET
#   (0xFD macro map ending with 0xFF, 0xFE switch time; others -> parameter 0xFF) ->
#   MSG_ACCESSORY_PARA.
#   stdin: macro M   show a macro (state, parameters, steps)
# --------------------------------------------------------------------------

MSG_ACCESSORY_SET = 0x38
MSG_ACCESSORY_GET = 0x39
MSG_ACCESSORY_PARA_SET = 0x3A
MSG_ACCESSORY_PARA_GET = 0x3B
MSG_LC_OUTPUT = 0x40
MSG_LC_CONFIG_SET = 0x41
MSG_LC_CONFIG_GET = 0x42
MSG_LC_PORT_QUERY = 0x44
MSG_LC_CONFIGX_GET_ALL = 0x45
MSG_LC_CONFIGX_SET = 0x46
MSG_LC_CONFIGX_GET = 0x47
MSG_LC_MACRO_HANDLE = 0x48
MSG_LC_MACRO_SET = 0x49
MSG_LC_MACRO_GET = 0x4A
MSG_LC_MACRO_PARA_SET = 0x4B
MSG_LC_MACRO_PARA_GET = 0x4C
MSG_ACCESSORY_STATE = 0xB8
MSG_ACCESSORY_PARA = 0xB9
MSG_LC_STAT = 0xC0
MSG_LC_NA = 0xC1
MSG_LC_CONFIG = 0xC2
MSG_LC_CONFIGX = 0xC6
MSG_LC_MACRO_STATE = 0xC8
MSG_LC_MACRO = 0xC9
MSG_LC_MACRO_PARA = 0xCA

PORT_SWITCH, PORT_LIGHT, PORT_SERVO = 0, 1, 2
# default configuration per port type, and the enums the old MSG_LC_CONFIG's 4 values map to
PORT_CONFIG = {PORT_SWITCH: {0x0A: [0], 0x0B: [10]},                        # IO_CTRL, TICKS
               PORT_LIGHT: {0x02: [0], 0x01: [255], 0x04: [8], 0x03: [8]},  # level off/on, dimm down/up
               PORT_SERVO: {0x07: [20], 0x08: [230], 0x09: [4]}}            # adjust low/high, speed
OLD_CONFIG = {PORT_SWITCH: (0x0A, 0x0B), PORT_LIGHT: (0x02, 0x01, 0x04, 0x03), PORT_SERVO: (0x07, 0x08, 0x09)}
MACRO_END = [255, 255, 255, 255]
MACRO_NO_PARA = [255, 255, 255, 255]
MACRO_DEFAULT_PARA = {1: [1, 0, 0, 0], 2: [1, 0, 0, 0], 3: [63, 191, 127, 255]}
MACRO_OFF, MACRO_START, MACRO_RUNNING, MACRO_RESTORE, MACRO_SAVE, MACRO_DELETE, MACRO_NOTEXIST = 0, 1, 2, 0xFC, 0xFD, 0xFE, 0xFF
ACC_PARA_MACROMAP, ACC_PARA_SWITCH_TIME, ACC_PARA_NOTEXIST = 0xFD, 0xFE, 0xFF


def is_end(step):
    return step[0] == 255 and step[1] == 255


def value_width(enum):
    return 0 if enum == 0xFF else (enum >> 6) + 1


class PortNodeState:
    def __init__(self, node):
        self.node = node
        f = node.features
        counts = {PORT_SWITCH: f[FEATURE_CTRL_SWITCH_COUNT], PORT_LIGHT: f[FEATURE_CTRL_LIGHT_COUNT],
                  PORT_SERVO: f[FEATURE_CTRL_SERVO_COUNT]}
        self.ports = {(t, n): {"cfg": {e: list(v) for e, v in PORT_CONFIG[t].items()}, "state": 0}
                      for t, c in counts.items() for n in range(c)}
        size = f[FEATURE_CTRL_MAC_SIZE]
        self.macros = [{"steps": [list(MACRO_END) for _ in range(size)], "para": {k: list(v) for k, v in MACRO_DEFAULT_PARA.items()},
                        "state": MACRO_OFF, "run": 0} for _ in range(f[FEATURE_CTRL_MAC_COUNT])]
        self.saved = [None] * len(self.macros)
        f[FEATURE_ACCESSORY_COUNT] = 4
        f[FEATURE_ACCESSORY_MACROMAPPED] = 4
        self.accs = [{"map": m, "aspect": 0, "time": 10} for m in ([0, 1], [2, 3], [], [])]
        node.handlers.update({
            MSG_LC_CONFIGX_GET: self.on_configx_get, MSG_LC_CONFIGX_GET_ALL: self.on_configx_get_all,
            MSG_LC_CONFIGX_SET: self.on_configx_set, MSG_LC_CONFIG_GET: self.on_config_get,
            MSG_LC_CONFIG_SET: self.on_config_set, MSG_LC_OUTPUT: self.on_output, MSG_LC_PORT_QUERY: self.on_query,
            MSG_LC_MACRO_GET: self.on_macro_get, MSG_LC_MACRO_SET: self.on_macro_set,
            MSG_LC_MACRO_PARA_GET: self.on_para_get, MSG_LC_MACRO_PARA_SET: self.on_para_set,
            MSG_LC_MACRO_HANDLE: self.on_macro_handle,
            MSG_ACCESSORY_GET: self.on_acc_get, MSG_ACCESSORY_SET: self.on_acc_set,
            MSG_ACCESSORY_PARA_GET: self.on_acc_para_get, MSG_ACCESSORY_PARA_SET: self.on_acc_para_set,
        })

    # ---- ports ----
    def port(self, msg):
        """(key, port) for TYPE, NUM in the message; sends MSG_LC_NA and returns None if missing."""
        p = bytes(msg.params).ljust(2, b"\0")
        key = (p[0], p[1])
        if key not in self.ports:
            self.node.send(MSG_LC_NA, p[0], p[1])
            return None
        return key

    def send_configx(self, key):
        data = bytearray(key)
        for e, v in self.ports[key]["cfg"].items():
            data += bytes([e] + v)
        self.node.send(MSG_LC_CONFIGX, data)

    def send_config(self, key):
        cfg = self.ports[key]["cfg"]
        vals = [cfg[e][0] if e in cfg else 0 for e in OLD_CONFIG[key[0]]]
        self.node.send(MSG_LC_CONFIG, key, (vals + [0, 0, 0, 0])[:4])

    def on_configx_get(self, msg):
        key = self.port(msg)
        if key:
            self.send_configx(key)

    def on_configx_get_all(self, msg):
        p = msg.params
        lo, hi = ((p[0], p[1]), (p[2], p[3])) if len(p) >= 4 else ((0, 0), (255, 255))
        for key in sorted(self.ports):
            if lo <= key <= hi:
                self.send_configx(key)

    def on_configx_set(self, msg):
        key = self.port(msg)
        if not key:
            return
        cfg, p, i = self.ports[key]["cfg"], msg.params, 2
        while i < len(p):
            e, w = p[i], value_width(p[i])
            if e in cfg and i + 1 + w <= len(p):
                cfg[e] = list(p[i + 1:i + 1 + w])
            i += 1 + w
        self.send_configx(key)

    def on_config_get(self, msg):
        key = self.port(msg)
        if key:
            self.send_config(key)

    def on_config_set(self, msg):
        key = self.port(msg)
        if not key:
            return
        cfg = self.ports[key]["cfg"]
        for e, v in zip(OLD_CONFIG[key[0]], msg.params[2:6]):
            cfg[e][0] = v
        self.send_config(key)

    def on_output(self, msg):
        key = self.port(msg)
        if key:
            self.ports[key]["state"] = msg.params[2] if len(msg.params) > 2 else 0
            self.node.send(MSG_LC_STAT, key, self.ports[key]["state"])

    def on_query(self, msg):
        key = self.port(msg)
        if key:
            self.node.send(MSG_LC_STAT, key, self.ports[key]["state"])

    # ---- macros ----
    def macro(self, m):
        if m < len(self.macros):
            return self.macros[m]
        self.node.send(MSG_LC_MACRO_STATE, m, MACRO_NOTEXIST)
        return None

    def send_step(self, m, i):
        steps = self.macros[m]["steps"]
        self.node.send(MSG_LC_MACRO, m, i, steps[i] if i < len(steps) else MACRO_END)

    def on_macro_get(self, msg):
        p = bytes(msg.params).ljust(2, b"\0")
        if self.macro(p[0]):
            self.send_step(p[0], p[1])

    def on_macro_set(self, msg):
        p = bytes(msg.params).ljust(6, b"\0")
        mac = self.macro(p[0])
        if mac:
            if p[1] < len(mac["steps"]):
                mac["steps"][p[1]] = list(p[2:6])
            self.send_step(p[0], p[1])

    def send_para(self, m, para):
        self.node.send(MSG_LC_MACRO_PARA, m, para, self.macros[m]["para"].get(para, MACRO_NO_PARA))

    def on_para_get(self, msg):
        p = bytes(msg.params).ljust(2, b"\0")
        if self.macro(p[0]):
            self.send_para(p[0], p[1])

    def on_para_set(self, msg):
        p = bytes(msg.params).ljust(6, b"\0")
        mac = self.macro(p[0])
        if mac:
            if p[1] in mac["para"]:
                mac["para"][p[1]] = list(p[2:6])
            self.send_para(p[0], p[1])

    def start_macro(self, m):
        """Runs the steps once on the ports; a stop or a new start ends a run still going."""
        mac = self.macros[m]
        mac["run"] += 1
        mac["state"] = MACRO_RUNNING
        run, t, tick = mac["run"], 0.0, 0.02 * max(1, mac["para"][1][0])

        def do(step):
            if mac["run"] == run and (step[1], step[2]) in self.ports:
                self.ports[(step[1], step[2])]["state"] = step[3]

        def end():
            if mac["run"] == run:
                mac["state"] = MACRO_OFF
        for step in mac["steps"]:
            if is_end(step):
                break
            if step[0] != 255:                  # 255: a system step (nothing to switch here)
                t += step[0] * tick
                self.node.bus.after(t, (lambda s: lambda: do(s))(step))
        self.node.bus.after(t, end)

    def on_macro_handle(self, msg):
        p = bytes(msg.params).ljust(2, b"\0")
        m, op = p[0], p[1]
        mac = self.macro(m)
        if not mac:
            return
        state = op
        if op == MACRO_OFF:
            mac["run"] += 1
            mac["state"] = MACRO_OFF
        elif op == MACRO_START:
            self.start_macro(m)
        elif op == MACRO_RUNNING:
            state = mac["state"]
        elif op == MACRO_SAVE:
            self.saved[m] = ([list(s) for s in mac["steps"]], {k: list(v) for k, v in mac["para"].items()})
        elif op == MACRO_RESTORE and self.saved[m]:
            mac["steps"] = [list(s) for s in self.saved[m][0]]
            mac["para"] = {k: list(v) for k, v in self.saved[m][1].items()}
        elif op == MACRO_DELETE:
            mac["run"] += 1
            mac["state"] = MACRO_OFF
            mac["steps"] = [list(MACRO_END) for _ in mac["steps"]]
            mac["para"] = {k: list(v) for k, v in MACRO_DEFAULT_PARA.items()}
        elif op != MACRO_RESTORE:
            state = MACRO_NOTEXIST
        self.node.send(MSG_LC_MACRO_STATE, m, state)

    # ---- accessories ----
    def send_acc_state(self, a, error=0):
        acc = self.accs[a]
        self.node.send(MSG_ACCESSORY_STATE, a, acc["aspect"], len(acc["map"]), 0x80 if error else 0, error)

    def on_acc_get(self, msg):
        a = msg.params[0] if msg.params else 0xFF
        if a < len(self.accs):
            self.send_acc_state(a)
        else:
            self.node.send(MSG_ACCESSORY_STATE, a, 0xFF, 0, 0x80, 1)

    def on_acc_set(self, msg):
        p = bytes(msg.params).ljust(2, b"\0")
        if p[0] >= len(self.accs):
            self.node.send(MSG_ACCESSORY_STATE, p[0], 0xFF, 0, 0x80, 1)
            return
        acc = self.accs[p[0]]
        if p[1] >= len(acc["map"]):
            self.send_acc_state(p[0], error=1)
            return
        acc["aspect"] = p[1]
        if acc["map"][p[1]] < len(self.macros):
            self.start_macro(acc["map"][p[1]])
        self.send_acc_state(p[0])

    def send_acc_para(self, a, para):
        acc = self.accs[a]
        if para == ACC_PARA_MACROMAP:
            self.node.send(MSG_ACCESSORY_PARA, a, para, acc["map"], 0xFF)
        elif para == ACC_PARA_SWITCH_TIME:
            self.node.send(MSG_ACCESSORY_PARA, a, para, acc["time"])
        else:
            self.node.send(MSG_ACCESSORY_PARA, a, ACC_PARA_NOTEXIST, para)

    def on_acc_para_get(self, msg):
        p = bytes(msg.params).ljust(2, b"\0")
        if p[0] < len(self.accs):
            self.send_acc_para(p[0], p[1])

    def on_acc_para_set(self, msg):
        p = bytes(msg.params).ljust(3, b"\0")
        if p[0] >= len(self.accs):
            return
        acc = self.accs[p[0]]
        if p[1] == ACC_PARA_MACROMAP:
            data = p[2:]
            acc["map"] = list(data[:data.index(0xFF)] if 0xFF in data else data)[:self.node.features[FEATURE_ACCESSORY_MACROMAPPED]]
            acc["aspect"] = min(acc["aspect"], max(0, len(acc["map"]) - 1))
        elif p[1] == ACC_PARA_SWITCH_TIME:
            acc["time"] = p[2]
        self.send_acc_para(p[0], p[1])


def _macro_command(bus, args):
    ps = bus.interface.children[1].ports
    m = int(args[0], 0)
    mac = ps.macros[m]
    steps = mac["steps"][:next((i for i, s in enumerate(mac["steps"]) if is_end(s)), len(mac["steps"]))]
    return "macro %d: state %d, para %s, steps %s" % (m, mac["state"], mac["para"], " ".join(bytes(s).hex() for s in steps) or "none")


NODE_HOOKS.append((LightPortNode, lambda node: setattr(node, "ports", PortNodeState(node))))
COMMANDS["macro"] = _macro_command


# --------------------------------------------------------------------------
# Section 7: the turntable node (needs section 3 for its CVs). Its stops and
# current position live in its vendor CVs (layout in section 3). MSG_ACCESSORY_SET
# (accessory 0, aspect = stop) moves the bridge: MSG_ACCESSORY_STATE with EXECUTE 1 (moving)
# and WAIT (100 ms units), then, when it arrives, CV actual_aspect and step_position change
# and MSG_ACCESSORY_STATE with EXECUTE 0 follows; a stop it lacks -> EXECUTE bit 7, error 1. MSG_ACCESSORY_GET -> MSG_ACCESSORY_STATE. The bridge track's
# occupancy comes from stdin and is reported as MSG_BM_OCC / MSG_BM_FREE and MSG_BM_ADDRESS.
#   stdin: occ N [ADDR]   section N occupied (by loco ADDR);  free N   section N free
# --------------------------------------------------------------------------

MSG_ACCESSORY_SET = 0x38
MSG_ACCESSORY_GET = 0x39
MSG_ACCESSORY_STATE = 0xB8
MSG_BM_OCC = 0xA0
MSG_BM_FREE = 0xA1
MSG_BM_ADDRESS = 0xA3


class Turntable:
    def __init__(self, node):
        self.node = node
        self.move = 0               # counts moves, so a new target ends the old one
        self.moving = False
        self.occ = {}               # section -> loco address (0: occupied, none known)
        node.features[FEATURE_BM_ADDR_DETECT_AVAILABLE] = 1
        node.features[FEATURE_BM_ADDR_DETECT_ON] = 1
        node.handlers.update({MSG_ACCESSORY_SET: self.on_set, MSG_ACCESSORY_GET: self.on_get})

    def stops(self):
        out = []
        for i in range(48):
            pos = get_long(self.node.cvs, TT_STOP_CV + 5 * i + 1)
            if pos >= 0xFFFF:
                break
            out.append(pos)
        return out

    def aspect(self):
        return int(self.node.cvs[str(TT_CV["actual_aspect"])])

    def state(self, aspect, execute=0, wait=0):
        self.node.send(MSG_ACCESSORY_STATE, 0, aspect, len(self.stops()), execute, wait)

    def on_get(self, msg):
        if msg.params and msg.params[0] == 0:
            self.state(self.aspect(), 1 if self.moving else 0)
        else:
            self.node.send(MSG_ACCESSORY_STATE, msg.params[0] if msg.params else 0, 0xFF, 0, 0x80, 1)

    def on_set(self, msg):
        p = bytes(msg.params).ljust(2, b"\0")
        stops = self.stops()
        if p[0] != 0 or p[1] >= len(stops):
            if p[0] == 0:
                self.state(self.aspect(), 0x80, 1)
            else:
                self.node.send(MSG_ACCESSORY_STATE, p[0], 0xFF, 0, 0x80, 1)
            return
        target = p[1]
        here = get_long(self.node.cvs, TT_CV["step_position"])
        top = max(1, get_long(self.node.cvs, TT_CV["top"]))
        dist = abs(stops[target] - here) % top
        delay = 0.2 + 1.0 * min(dist, top - dist) / top
        self.move += 1
        move = self.move
        self.moving = True
        self.state(target, 1, int(delay * 10 + 0.99))

        def arrive():
            if move != self.move:
                return
            self.moving = False
            self.node.cvs[str(TT_CV["actual_aspect"])] = str(target)
            put_long(self.node.cvs, TT_CV["step_position"], stops[target])
            self.state(target)
        self.node.bus.after(delay, arrive)

    def set_occ(self, n, occupied, addr=0):
        if n >= self.node.features[FEATURE_BM_SIZE]:
            return "ERR no section %d" % n
        if occupied:
            self.occ[n] = addr
            self.node.send(MSG_BM_OCC, n)
        else:
            self.occ.pop(n, None)
            self.node.send(MSG_BM_FREE, n)
        self.node.send(MSG_BM_ADDRESS, n, addr & 0xFF, (addr >> 8) & 0x3F)
        return "OK section %d %s" % (n, ("occupied by %d" % addr) if occupied else "free")


NODE_HOOKS.append((TurntableNode, lambda node: setattr(node, "table", Turntable(node))))
COMMANDS["occ"] = lambda bus, args: bus.interface.children[2].table.set_occ(int(args[0], 0), True, int(args[1], 0) if len(args) > 1 else 0)
COMMANDS["free"] = lambda bus, args: bus.interface.children[2].table.set_occ(int(args[0], 0), False)


# --------------------------------------------------------------------------
# Section 8: RailCom-plus on the command station (needs section 4).
# MSG_CS_RCPLUS (opcode: 0 BIND (DID 5, ADDR_L, ADDR_H; DID 0 unbinds all), 1 PING (interval),
# 2 GET_TID, 3 SET_TID (TID 6: MUN 4, MID, SID), 4/5 PING_ONCE_P0/P1, 6/7 FIND_P0/P1 (DID 5)) ->
# MSG_CS_RCPLUS_ACK (opcode 2 TID with the TID; PING interval; others ACK (1 sent, 0 track off)
# [, DID]). The RC+ decoders (kept by DID, with the TID they are bound to and their address)
# answer on occupancy section 0 with MSG_BM_RCPLUS (MNUM, opcode, DID): PONG_OKAY 0x08 if bound
# to this TID, else PONG_NEW 0x0C, plus the phase P (bit 0); a bind -> BIND_ACCEPTED 0x00 (DID,
# ADDR_L, ADDR_H). A bound decoder answers POM by DID and by its new address.
#   stdin: rcplus   the RC+ decoders report themselves (as if pinged)
# --------------------------------------------------------------------------

MSG_CS_RCPLUS = 0x68
MSG_BM_RCPLUS = 0xAB
MSG_CS_RCPLUS_ACK = 0xE8
RC_BIND, RC_PING, RC_GET_TID, RC_SET_TID, RC_PING_ONCE_P0, RC_PING_ONCE_P1, RC_FIND_P0, RC_FIND_P1 = range(8)
RC_TID = 2
RC_BIND_ACCEPTED_LOCO, RC_PONG_OKAY_LOCO, RC_PONG_NEW_LOCO = 0x00, 0x08, 0x0C
RC_DECODER_DID = bytes([0x44, 0x33, 0x22, 0x11, 13])     # MUN 0x11223344, manufacturer 13
RC_DECODER_CVS = {1: 3, 7: 17, 8: 13, 17: 192, 18: 3, 28: 0x83, 29: 14}


def rc_pong(cs, d, phase):
    op = (RC_PONG_OKAY_LOCO if d.tid == cs.tid else RC_PONG_NEW_LOCO) | phase
    cs.node.send(MSG_BM_RCPLUS, 0, op, d.did)


def rc_report(cs, phase=None):
    for d in cs.decoders:
        if d.did is not None and (phase is None or d.phase == phase):
            rc_pong(cs, d, d.phase)


def rc_on_rcplus(node, msg):
    cs = node.cs
    p = bytes(msg.params).ljust(9, b"\0")
    op, ack = p[0], 1 if cs.powered() else 0
    if op in (RC_GET_TID, RC_SET_TID):
        if op == RC_SET_TID:
            cs.tid = p[1:7]
        node.send(MSG_CS_RCPLUS_ACK, RC_TID, cs.tid)
    elif op == RC_PING:
        node.send(MSG_CS_RCPLUS_ACK, RC_PING, p[1])
        if p[1] and ack:
            rc_report(cs)
    elif op in (RC_PING_ONCE_P0, RC_PING_ONCE_P1):
        node.send(MSG_CS_RCPLUS_ACK, op, ack)
        if ack:
            rc_report(cs, op & 1)
    elif op in (RC_FIND_P0, RC_FIND_P1):
        node.send(MSG_CS_RCPLUS_ACK, op, ack, p[1:6])
        d = cs.find_did(p[1:6])
        if d and ack:
            rc_pong(cs, d, op & 1)
    elif op == RC_BIND:
        node.send(MSG_CS_RCPLUS_ACK, RC_BIND, ack, p[1:6])
        addr = p[6] | ((p[7] & 0x3F) << 8)
        for d in cs.decoders:
            if d.did is not None and p[1:6] in (d.did, bytes(5)) and ack:
                d.tid, d.addr = (None, 0) if p[1:6] == bytes(5) else (cs.tid, addr)
                if d.tid:
                    node.send(MSG_BM_RCPLUS, 0, RC_BIND_ACCEPTED_LOCO, d.did, p[6], p[7] & 0x3F)


def _rc_init(node):
    cs = node.cs
    cs.tid = bytes([0x78, 0x56, 0x34, 0x12, 13, 1])        # MUN 0x12345678, MID 13, session 1
    d = Decoder(0, 0, RC_DECODER_CVS, did=RC_DECODER_DID)
    d.tid, d.phase = None, 0
    cs.decoders.append(d)
    node.handlers[MSG_CS_RCPLUS] = lambda m: rc_on_rcplus(node, m)


def _rc_command(bus, args):
    cs = bus.interface.cs
    rc_report(cs)
    return "rcplus: " + ", ".join("%s addr %d %s" % (d.did.hex(), d.addr, "bound" if d.tid == cs.tid else "new")
                                  for d in cs.decoders if d.did is not None)


NODE_HOOKS.append((InterfaceNode, _rc_init))
COMMANDS["rcplus"] = _rc_command


# --------------------------------------------------------------------------
# Section 9: an XpressNet PC throttle on a second pseudo-terminal.
#   option --xpressnet PATH: the pty, linked at PATH, for the program's XpressNet port.
# Frames towards the program: FF FE, header (low nibble = data count), data, XOR of header and
# data. Loco addresses below 100 go in the short form (AH = 0), the others in the long form
# (AH = 0xC0 | high byte).
# Speed: E4 13 AH AL S (128 steps: bit 7 forward, 0 stop, 2..127 = step 1..126); functions:
# E4 20 (F0 F4..F1), E4 21 (F8..F5), E4 22 (F12..F9), E4 23 (F20..F13), E4 28 (F28..F21);
# track power: 21 81 (on), 21 80 (off).
# Every frame read from the program is logged and printed as "XP < ..." (with its XOR check).
# Each command is followed by the status request 21 24 05, as a PC throttle asks after a command;
# the program handles a frame when the next one starts, so the command is handled at once.
#   stdin: xp speed ADDR STEP   (STEP -126..126, negative = backwards)
#          xp func ADDR F ON    (F 0..28, ON 0/1)
#          xp power ON          (ON 0/1)
# --------------------------------------------------------------------------

XP_FUNC_GROUPS = ((0x20, 0, 4), (0x21, 5, 8), (0x22, 9, 12), (0x23, 13, 20), (0x28, 21, 28))


def xp_frame(*data):
    x = 0
    for b in data:
        x ^= b
    return bytes([0xFF, 0xFE] + list(data) + [x])


class XpThrottle(PtyTransport):
    def __init__(self, bus, log):
        super().__init__(bus, log)
        self.funcs = {}           # loco address -> function bits (bit n = Fn)

    def feed(self, data):
        self.inbuf += data
        while True:
            i = next((k for k in range(len(self.inbuf) - 1) if self.inbuf[k] == 0xFF and self.inbuf[k + 1] in (0xFE, 0xFD)), -1)
            if i < 0:
                del self.inbuf[:-1]           # no frame start: keep only a possible FF
                break
            if len(self.inbuf) < i + 3:
                break
            n = (self.inbuf[i + 2] & 0x0F) + 4
            if len(self.inbuf) < i + n:
                break
            frame, body = bytes(self.inbuf[i:i + n]), self.inbuf[i + 2:i + n - 1]
            del self.inbuf[:i + n]
            x = 0
            for b in body:
                x ^= b
            line = "XP < %s%s" % (frame.hex(" "), "" if x == frame[-1] else " (bad XOR)")
            self.log(line)
            print(line, flush=True)

    def command(self, args):
        what, addr = args[0], int(args[1], 0)
        ah, al = (0xC0 | ((addr >> 8) & 0x3F)) if addr >= 100 else 0, addr & 0xFF
        if what == "power":
            frame = xp_frame(0x21, 0x81 if addr else 0x80)
        elif what == "speed":
            step = max(-126, min(126, int(args[2], 0)))
            frame = xp_frame(0xE4, 0x13, ah, al, (0x80 if step >= 0 else 0) | (abs(step) + 1 if step else 0))
        elif what == "func":
            f, on = int(args[2], 0), int(args[3], 0)
            bits = self.funcs.get(addr, 0)
            bits = bits | (1 << f) if on else bits & ~(1 << f)
            self.funcs[addr] = bits
            sub, first, last = next(g for g in XP_FUNC_GROUPS if g[1] <= f <= g[2])
            value = sum(((bits >> n) & 1) << (n - first) for n in range(first, last + 1))
            if sub == 0x20:                   # F0 sits in bit 4, F1..F4 in bits 0..3
                value = ((bits & 1) << 4) | ((bits >> 1) & 0x0F)
            frame = xp_frame(0xE4, sub, ah, al, value)
        else:
            return "ERR xp speed ADDR STEP | xp func ADDR F ON | xp power ON"
        self.write(frame + xp_frame(0x21, 0x24, 0x05))
        return "OK xp sent %s" % frame.hex(" ")


ARG_HOOKS.append(lambda ap: ap.add_argument("--xpressnet", metavar="PATH",
                                            help="an XpressNet throttle on a second pty, linked at PATH"))


def _xp_start(bus, args):
    if args.xpressnet:
        xp = XpThrottle(bus, bus.log)
        link = os.path.abspath(args.xpressnet)
        make_links([link], xp.slave_name)
        bus.xp = xp
        bus.pollers.append(xp)
        bus.cleanups.append(lambda: remove_links([link], xp.slave_name))


START_HOOKS.append(_xp_start)
COMMANDS["xp"] = lambda bus, args: bus.xp.command(args) if hasattr(bus, "xp") else "ERR no --xpressnet"

# names of the messages the sections added, for the log
MSG_NAMES.update({v: k for k, v in dict(globals()).items() if k.startswith("MSG_") and isinstance(v, int)})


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
    for hook in ARG_HOOKS:
        hook(ap)
    args = ap.parse_args()

    log = Log(args.log)
    bus = Bus(log, pack=args.pack)
    pty = PtyTransport(bus, log)
    bus.transport = pty
    bus.pollers.append(pty)

    def on_signal(signum, frame):
        raise SystemExit(0)

    signal.signal(signal.SIGTERM, on_signal)
    signal.signal(signal.SIGINT, on_signal)
    signal.signal(signal.SIGHUP, on_signal)

    links = [os.path.abspath(p) for p in args.link]
    try:
        make_links(links, pty.slave_name)
        for hook in START_HOOKS:
            hook(bus, args)
        log("started on %s, links: %s" % (pty.slave_name, " ".join(links)))
        print("READY %s" % pty.slave_name, flush=True)

        stdin_fd = sys.stdin.fileno() if sys.stdin is not None else None
        stdin_buf = b""
        while True:
            now = time.monotonic()
            poller = select.poll()
            watched = {}
            deadlines = [now + 1.0, bus.interface.next_deadline(), bus.timers[0][0] if bus.timers else None]
            for p in bus.pollers:
                mask = p.poll_mask(now)
                if mask:
                    poller.register(p.fd, mask)
                    watched[p.fd] = p
                deadlines.append(p.deadline())
            if stdin_fd is not None:
                poller.register(stdin_fd, select.POLLIN)
            timeout = min(d for d in deadlines if d is not None) - now
            events = poller.poll(max(0, int(timeout * 1000) + 1))
            for fd, ev in events:
                if fd in watched:
                    watched[fd].on_event(ev)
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
            bus.run_timers(time.monotonic())
    except SystemExit as e:
        code = e.code
    finally:
        remove_links(links, pty.slave_name)
        for fn in bus.cleanups:
            fn()
        log("stopped")
    return code or 0


if __name__ == "__main__":
    sys.exit(main())
