// Plain stand-in for the ACB2 controller board (the real board is not available here).
// Listens on 127.0.0.1, serves one client at a time and speaks the line protocol of
// stubs/BoardDriver/ACB2.cs. It keeps what it is sent and builds the feedback image from it.
//   mono BoardStandIn.exe [--port N] [--cable N] [--resist R1,R2,...]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace BoardStandIn
{
    internal static class Program
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        static readonly HashSet<string> ReadOnly = new HashSet<string> { "Board.Firmware", "Board.Issue" };
        static readonly Stopwatch Clock = Stopwatch.StartNew();
        static int Cable = 1;
        static double[] Resist = { 2.5, 2.4, 2.5, 2.4 };
        static bool ResetComplete;
        static double DriveRpm, Cycles, LastImage;

        static int Main(string[] args)
        {
            int port = 10001;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] == "--port") port = int.Parse(args[++i]);
                    else if (args[i] == "--cable") Cable = int.Parse(args[++i]);
                    else if (args[i] == "--resist") Resist = args[++i].Split(',').Select(s => double.Parse(s, Inv)).ToArray();
                    else throw new ArgumentException(args[i]);
                }
            }
            catch (Exception)
            {
                Console.WriteLine("usage: BoardStandIn.exe [--port N] [--cable N] [--resist R1,R2,...]");
                return 2;
            }
            while (Resist.Length < 4)                   // the program reads channels 0 and 2
                Resist = Resist.Concat(new[] { Resist.Last() }).ToArray();
            Values["Board.Firmware"] = "BoardStandIn 1.0";
            Values["Board.Issue"] = "1";

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("board stand-in on 127.0.0.1:{0}, cable {1}, resistances {2} ohm",
                              port, Cable, string.Join(",", Resist.Select(r => r.ToString(Inv))));
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    Console.WriteLine("connection from {0}", client.Client.RemoteEndPoint);
                    Serve(client);
                }
            }
        }

        static void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream);
                StreamWriter writer = new StreamWriter(stream) { NewLine = "\n", AutoFlush = true };
                string line;
                while ((line = reader.ReadLine()) != null)
                    writer.WriteLine(Answer(line.Trim()));
            }
            catch (IOException) { }                      // client went away
        }

        static double Num(string key)
        {
            string v;
            return Values.TryGetValue(key, out v) ? double.Parse(v.Split(',')[0], Inv) : 0.0;
        }

        static string Answer(string line)
        {
            string[] w = line.Split(new[] { ' ' }, 3);
            switch (w[0])
            {
                case "SET":
                    if (w.Length < 3) return "ERR usage: SET name value";
                    if (ReadOnly.Contains(w[1])) return "ERR read-only " + w[1];
                    double d;
                    if (!w[2].Split(',').All(s => double.TryParse(s, NumberStyles.Float, Inv, out d)))
                        return "ERR bad value " + w[2];
                    if (w[1] == "Injector.Enable" && Num("Injector.Enable") == 0 && double.Parse(w[2], Inv) != 0)
                    {
                        Cycles = 0;                     // a new run of injections starts its count
                        LastImage = Clock.Elapsed.TotalSeconds;
                    }
                    Values[w[1]] = w[2];
                    return "OK " + w[2];
                case "GET":
                    string v;
                    if (w.Length < 2 || !Values.TryGetValue(w[1], out v)) return "ERR unknown";
                    return "OK " + v;
                case "RESET":
                    ResetComplete = true;
                    Values["Injector.Enable"] = "0";
                    Cycles = 0;
                    return "OK";
                case "CLEAR":
                    ResetComplete = false;
                    return "OK";
                case "STATUS":
                    return "OK " + (ResetComplete ? 1 : 0);
                case "IMAGE":
                    return "IMAGE " + Image();
                default:
                    return "ERR unknown command";
            }
        }

        static string Image()
        {
            double now = Clock.Elapsed.TotalSeconds, dt = Math.Min(now - LastImage, 1.0);
            LastImage = now;
            bool en = Num("Injector.Enable") != 0;

            // The drive follows the demanded injection rate (one injection per rev).
            double target = Num("Actuator_1.Speed");
            DriveRpm += (target - DriveRpm) * 0.4;
            if (Math.Abs(target - DriveRpm) < 1.0) DriveRpm = target;
            if (en) Cycles += DriveRpm / 60.0 * dt;

            Func<int, double> resp = n => 200.0 + Num("Actuator_" + n + ".Width") / 10.0;   // us
            Func<int, double> amps = n => !en ? 0.0 : Num("Actuator_" + n + ".HoldCurrent") > 0
                                        ? Num("Actuator_" + n + ".HoldCurrent") : Num("Actuator_" + n + ".ChargeCurrent");
            var parts = new List<string>
            {
                "spd=" + F(DriveRpm),
                "cyc=" + Math.Floor(Cycles).ToString(Inv),
                "res=" + string.Join(",", Resist.Select(F)),
                "resp=" + F(resp(1)) + "," + F(resp(2)),
                "din=1,0,0,0",                                  // guard closed
                "cable=" + Cable,
                "i1=" + F(amps(1)),
                "i2=" + F(amps(2)),
                "sup=" + F(Num("Injector.InjSupplyVolts")),
                "rail=4.5",
                "temp=38",
                "en=" + (en ? 1 : 0),
                "status=" + (ResetComplete ? 1 : 0),
            };
            return string.Join(";", parts);
        }

        static string F(double v) { return v.ToString("R", Inv); }
    }
}
