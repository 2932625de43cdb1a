// Stand-in drive for the program's Ethernet link. It is NOT a model of a servo drive: it only lets the
// program's own UDP transport (EthernetUdp + BaseProtocol) run against something on a machine without hardware.
// It listens on UDP port 7000 of the address it is given, answers every datagram with exactly one reply
// from port 7000 to the sender, and keeps an object table (index, sub-index -> value bytes) seeded from the
// default values of the device dictionary XML (device name and versions included), if one is given:
//   SDO (function code 43): a write stores the value, a read answers with what the table holds (unknown = 0), as
//   wide as the dictionary types the object (a text: as long as it is), as wide as asked for objects it does not know;
//   trace (function codes 100..105, PanelTraceSciChart): control frames are echoed; a continuous START is answered
//   with a data packet, a triggered START with "captured", and each data request of a triggered capture with up to
//   14 points; every sample is the value the table holds at that moment for the object behind the channel.
//   Anything else is answered with function code 171 (error).
// Usage: DriveStandIn <ip-address> [product-index 0..3] [dictionary.xml] [--stdin]
//   --stdin: end when standard input closes (a test starts it so, and no orphan keeps the port after a crash).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;

static class DriveStandIn
{
    // One table entry: the value's bytes (numbers little-endian, text in reading order), its kind:
    // 'u' unsigned, 'i' signed, 'f' float, 't' text, and its width as the dictionary types it (0 = not typed).
    sealed class Entry { public byte[] Bytes = new byte[0]; public char Kind = 'u'; public int Width; }

    static readonly Dictionary<int, Entry> table = new Dictionary<int, Entry>();

    // Objects the program reads and writes as text (PanelDriveInfoPopUp, PanelErrHistory, status bar), so a write
    // to them is taken as text even when no dictionary says so.
    static readonly int[] textIndices = { 0x1008, 0x1009, 0x100A, 0x240D, 0x2613, 0x2702 };

    // Trace state: the configured channel ids (255 = none), the object-monitor objects (FunCode 104), the
    // number of points of a triggered capture.
    static readonly byte[] channels = { 255, 255, 255, 255 };
    static readonly int[] monIndex = new int[4];
    static readonly int[] monSub = new int[4];
    static int captureLength = 256;

    static int Key(int index, int sub) { return (index << 8) | sub; }

    static int Main(string[] argv)
    {
        List<string> args = new List<string>(argv);
        bool untilStdinCloses = args.Remove("--stdin");
        if (args.Count < 1)
        {
            Console.Error.WriteLine("usage: DriveStandIn <ip-address> [product-index 0..3] [dictionary.xml] [--stdin]");
            return 2;
        }
        IPAddress address = IPAddress.Parse(args[0]);
        int product = args.Count > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 0;
        if (args.Count > 2) Seed(args[2], product);

        if (untilStdinCloses)
            new Thread(() => { while (Console.In.ReadLine() != null) { } Environment.Exit(0); }) { IsBackground = true }.Start();

        using (Socket sck = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
        {
            sck.Bind(new IPEndPoint(address, 7000));
            Console.WriteLine("listening on {0}:7000, product {1}, {2} objects", address, product, table.Count);
            byte[] buffer = new byte[1500];
            while (true)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n = sck.ReceiveFrom(buffer, ref from);
                byte[] request = new byte[n];
                Array.Copy(buffer, request, n);
                sck.SendTo(Answer(request), from);
            }
        }
    }

    // ---- requests ----

    static byte[] Answer(byte[] rq)
    {
        if (rq.Length == 0) return new byte[] { 0 };
        int fc = rq[0];
        if (fc == 43 && rq.Length >= 12) return Sdo(rq);
        if (fc >= 100 && fc % 100 <= 5) return Trace(rq, fc % 100);
        return new byte[] { 171 };    // error reply: counted by the program, not routed
    }

    // SDO layout (offsets in the datagram): 2 ProtocolCtrl (0x80 = write), 5-6 index BE, 7 sub-index,
    // 10-11 number of bytes BE, 12.. value BE (text in reading order).
    static byte[] Sdo(byte[] rq)
    {
        int index = (rq[5] << 8) | rq[6], sub = rq[7], width = (rq[10] << 8) | rq[11];
        Entry e = Find(index, sub);
        if ((rq[2] & 0x80) != 0)
        {
            if (e == null) { e = new Entry { Kind = IsTextIndex(index) ? 't' : 'u' }; table[Key(index, sub)] = e; }
            if (e.Kind == 't')
            {
                int end = 12;
                while (end < rq.Length && rq[end] != 0) end++;
                e.Bytes = Slice(rq, 12, end - 12);
            }
            else
            {
                width = Math.Max(1, Math.Min(width, Math.Min(4, rq.Length - 12)));
                byte[] v = Slice(rq, 12, width);
                Array.Reverse(v);
                e.Bytes = v;
            }
            byte[] echo = (byte[])rq.Clone();
            echo[2] = 0x80;
            return echo;
        }

        byte[] data;
        if (e != null && e.Kind == 't' || e == null && IsTextIndex(index))
            data = e == null ? new byte[0] : Slice(e.Bytes, 0, Math.Min(40, e.Bytes.Length));
        else
        {
            data = new byte[e != null && e.Width > 0 ? e.Width : Math.Max(1, Math.Min(width, 40))];
            if (e != null) Array.Copy(e.Bytes, data, Math.Min(e.Bytes.Length, data.Length));
            Array.Reverse(data);
        }
        byte[] reply = new byte[12 + data.Length];
        reply[0] = 43; reply[1] = 0x0D;
        reply[5] = rq[5]; reply[6] = rq[6]; reply[7] = rq[7];
        reply[10] = (byte)(data.Length >> 8); reply[11] = (byte)data.Length;
        data.CopyTo(reply, 12);
        return reply;
    }

    // Trace (PanelTraceSciChart): op 0/3 continuous, 1/5 triggered, 4 object-monitor config; byte 1 = control.
    static byte[] Trace(byte[] rq, int op)
    {
        byte fc = rq[0], ctrl = rq.Length > 1 ? rq[1] : (byte)0;
        if (op == 4 && rq.Length >= 14)
        {
            for (int m = 0; m < 4; m++) { monIndex[m] = rq[2 + 2 * m] | (rq[3 + 2 * m] << 8); monSub[m] = rq[10 + m]; }
        }
        else if ((op == 0 || op == 3) && ctrl == 2 && rq.Length >= 8)
            Array.Copy(rq, 4, channels, 0, 4);
        else if ((op == 0 || op == 3) && ctrl == 3)
        {
            // data packet: [fc, 3, status, n, float[n] LE], n <= 15, n / (configured channels) values per channel
            int configured = 0;
            foreach (byte c in channels) if (c != 255) configured++;
            int each = configured == 0 ? 0 : 15 / configured;
            List<float> samples = new List<float>();
            foreach (byte c in channels)
                if (c != 255) for (int k = 0; k < each; k++) samples.Add(Sample(c));
            return Floats(new byte[] { fc, 3, 1, (byte)samples.Count }, samples);
        }
        else if ((op == 1 || op == 5) && ctrl == 2 && rq.Length >= 17)
        {
            Array.Copy(rq, 4, channels, 0, 4);
            captureLength = Math.Max(1, (rq[15] << 8) | rq[16]);
        }
        else if ((op == 1 || op == 5) && ctrl == 1)
            return new byte[] { fc, 1, 1, 0, 0, 0, 0 };     // captured at once: status 1, channel 0, address 0, len 0
        else if ((op == 1 || op == 5) && ctrl == 3 && rq.Length >= 5)
        {
            // [fc, 3, channel slot, address BE] -> [fc, 3, status, slot, address BE, len, float[len] LE]
            byte slot = rq[2];
            int address = (rq[3] << 8) | rq[4];
            int len = Math.Max(0, Math.Min(14, captureLength - address));
            List<float> samples = new List<float>();
            for (int k = 0; k < len; k++) samples.Add(slot < 4 && channels[slot] != 255 ? Sample(channels[slot]) : 0f);
            return Floats(new byte[] { fc, 3, 1, slot, rq[3], rq[4], (byte)len }, samples);
        }
        return new byte[] { fc, ctrl };
    }

    static byte[] Floats(byte[] head, List<float> samples)
    {
        byte[] reply = new byte[head.Length + 4 * samples.Count];
        head.CopyTo(reply, 0);
        for (int i = 0; i < samples.Count; i++)
            BitConverter.GetBytes(samples[i]).CopyTo(reply, head.Length + 4 * i);   // little-endian, as the panel reads
        return reply;
    }

    // A channel id of the trace panel's lists, read from the table object that holds that quantity.
    static float Sample(byte channel)
    {
        if (channel >= 250 && channel <= 253) return Number(monIndex[channel - 250], monSub[channel - 250]);
        if (channel >= 164 && channel <= 179) return ((long)Number(0x6040, 0) >> (channel - 164)) & 1;   // ControlWord.n
        if (channel >= 180 && channel <= 195) return ((long)Number(0x6041, 0) >> (channel - 180)) & 1;   // StatusWord.n
        switch (channel)
        {
            case 0: return Number(0x606C, 0);    // velocity actual
            case 1: return Number(0x606B, 0);    // velocity demand
            case 2: return Number(0x606B, 0) - Number(0x606C, 0);
            case 3: return Number(0x6077, 0);    // torque actual
            case 4: return Number(0x6074, 0);    // torque demand
            case 5: case 11: return Number(0x60F4, 0);    // following error
            case 19: return Number(0x6064, 0);   // position actual
            case 20: return Number(0x6062, 0);   // position demand
            default: return 0f;                  // quantities with no object behind them
        }
    }

    static float Number(int index, int sub)
    {
        Entry e = Find(index, sub);
        if (e == null || e.Kind == 't' || e.Bytes.Length == 0) return 0f;
        byte[] b = new byte[4];
        Array.Copy(e.Bytes, b, Math.Min(4, e.Bytes.Length));
        if (e.Kind == 'f') return BitConverter.ToSingle(b, 0);
        long v = BitConverter.ToUInt32(b, 0);
        int bits = 8 * Math.Min(4, e.Bytes.Length);
        if (e.Kind == 'i') v = (v << (64 - bits)) >> (64 - bits);    // sign-extend
        return v;
    }

    // ---- object table ----

    static Entry Find(int index, int sub)
    {
        Entry e;
        return table.TryGetValue(Key(index, sub), out e) ? e : null;
    }

    static bool IsTextIndex(int index) { return Array.IndexOf(textIndices, index) >= 0; }

    static byte[] Slice(byte[] a, int start, int count)
    {
        byte[] r = new byte[Math.Max(0, count)];
        Array.Copy(a, start, r, 0, r.Length);
        return r;
    }

    // The device dictionary: //EtherCATInfo/Descriptions/Devices/Device[product]/Profile/Dictionary/Objects/Object,
    // Index "#x2000", Type, Info/DefaultData as hex bytes (numbers little-endian, text in reading order); DT* types
    // take their sub-items from DataTypes/DataType[Name = Type]/SubItem (SubIdx, Type), each one's Info/DefaultData
    // from the object's Info/SubItem in the same place, as the program's ParserFile pairs them.
    static void Seed(string path, int product)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        XmlNodeList devices = doc.SelectNodes("//EtherCATInfo/Descriptions/Devices/Device");
        if (product < 0 || product >= devices.Count)
        {
            Console.Error.WriteLine("{0}: no Device {1}; table left empty", path, product);
            return;
        }
        XmlNode dictionary = devices[product].SelectSingleNode("Profile/Dictionary");
        if (dictionary == null) return;
        foreach (XmlNode obj in dictionary.SelectNodes("Objects/Object"))
        {
            string indexText = Text(obj, "Index"), type = Text(obj, "Type") ?? "";
            if (indexText == null) continue;
            int index = int.Parse(indexText.Replace("#x", "").Replace("0x", ""), NumberStyles.HexNumber);
            if (!type.StartsWith("DT"))
            {
                Put(index, 0, type, Text(obj, "Info/DefaultData"));
                continue;
            }
            XmlNodeList items = obj.SelectNodes("Info/SubItem");
            XmlNodeList defs = null;
            foreach (XmlNode dt in dictionary.SelectNodes("DataTypes/DataType"))
                if (Text(dt, "Name") == type) defs = dt.SelectNodes("SubItem");
            for (int i = 0; i < Math.Max(items.Count, defs != null ? defs.Count : 0); i++)
            {
                XmlNode def = defs != null && i < defs.Count ? defs[i] : null;
                int sub = def != null && Text(def, "SubIdx") != null ? int.Parse(Text(def, "SubIdx"), CultureInfo.InvariantCulture) : i;
                string hex = i < items.Count ? Text(items[i], "Info/DefaultData") : null;
                Put(index, sub, def != null ? Text(def, "Type") ?? "" : "", hex);
            }
        }
    }

    static string Text(XmlNode node, string path)
    {
        XmlNode n = node.SelectSingleNode(path);
        return n == null ? null : n.InnerText.Trim();
    }

    static void Put(int index, int sub, string type, string hex)
    {
        Entry e = new Entry();
        string t = type.ToUpperInvariant();
        if (t.Contains("STRING")) e.Kind = 't';
        else if (t.StartsWith("REAL")) e.Kind = 'f';
        else if (t.StartsWith("SINT") || t.StartsWith("INT") || t.StartsWith("DINT")) e.Kind = 'i';
        else if (t.Length == 0 && IsTextIndex(index)) e.Kind = 't';
        if (t == "BOOL" || t == "SINT" || t == "USINT") e.Width = 1;
        else if (t == "INT" || t == "UINT") e.Width = 2;
        else if (t == "DINT" || t == "UDINT" || t == "REAL") e.Width = 4;
        if (hex != null)
        {
            e.Bytes = new byte[hex.Length / 2];
            for (int i = 0; i < e.Bytes.Length; i++)
                e.Bytes[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
        }
        table[Key(index, sub)] = e;
    }
}
