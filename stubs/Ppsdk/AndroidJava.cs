// Stands in for Unity's AndroidJavaClass/AndroidJavaObject as xUtils and AppDetech use them: the ppsdk Android SDK
// (ppsdk.getInstance().getModuleMgr().getIAPModule()). Its answers go, as UnitySendMessage does, to the object holding
// xUtils, on a later frame. Billing is a plain stand-in: doPay creates the order (orderCreated) and answers
// unpaid (payResult code 2) unless a test called Ppsdk.AnswerNextPayPaid; doConsume answers that the order is unpaid;
// canQuit is false. doExchange is a small working replacement of the code-exchange server: codes.txt (beside the
// program) lists the valid codes and their packets, and spent codes are kept in the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// The class name and arguments are ignored, so every object here answers the same method
        /// names.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Ppsdk.Invoke(methodName, args);
        }

        public void Call(string methodName, params object[] args)
        {
            Ppsdk.Invoke(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Ppsdk.Invoke(methodName, args);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public static class Ppsdk
    {
        private static List<(int frame, Action send)> m_answers = new List<(int frame, Action send)>();
        private static JArray m_nextPaid;
        private static long m_lastOrder;

        // Test-only switch, never called by the game: the next doPay answers paid (code 0) with these packets
        // (packetId 0 money, else tickets).
        public static void AnswerNextPayPaid(params (int packetId, int packetNum)[] packets)
        {
            m_nextPaid = Packets(packets);
        }

        internal static object Invoke(string method, object[] args)
        {
            switch (method)
            {
                case "getInstance":
                case "getModuleMgr":
                case "getIAPModule": return new AndroidJavaObject(method);
                case "getPid": return 1;
                case "canQuit": return false;
                case "onBackPressed": return null;
                case "doPay": Pay(); return null;
                case "doConsume": Consume((string)JObject.Parse((string)args[0])["orderId"]); return null;
                case "doExchange": Exchange((string)JObject.Parse((string)args[0])["id"]); return null;
            }
            // An unknown method throws InvalidOperationException here; Unity raises
            // AndroidJavaException from the Java side.
            throw new InvalidOperationException("ppsdk stand-in: no method " + method);
        }

        static void Pay()
        {
            m_lastOrder = Math.Max(m_lastOrder + 1, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            string orderId = m_lastOrder.ToString();
            Answer("orderCreated", new JObject { ["orderId"] = orderId, ["token"] = "token" + orderId });
            if (m_nextPaid != null)
            {
                Answer("payResult", new JObject { ["code"] = 0, ["orderId"] = orderId, ["packets"] = m_nextPaid });
                m_nextPaid = null;
            }
            else Answer("payResult", new JObject { ["code"] = 2, ["orderId"] = orderId, ["message"] = "not paid" });
        }

        // "order" is a number when it can be: xUtils.consumeResult reads it with JsonObject.ToString(), which quotes strings
        static void Consume(string orderId)
        {
            JToken order = long.TryParse(orderId, out long n) ? new JValue(n) : new JValue(orderId);
            Answer("consumeResult", new JObject { ["code"] = 2, ["status"] = 0, ["order"] = order, ["orderId"] = orderId,
                ["message"] = "not paid" });
        }

        // codes.txt: one code a line, `CODE packetId:packetNum,packetId:packetNum`; '#' lines are comments
        static void Exchange(string code)
        {
            code = (code ?? string.Empty).Trim();
            string spentFile = Path.Combine(Application.persistentDataPath, "ppsdk_spent_codes.txt");
            List<string> spent = File.Exists(spentFile) ? new List<string>(File.ReadAllLines(spentFile)) : new List<string>();
            string codesFile = Path.Combine(AppContext.BaseDirectory, "codes.txt");
            foreach (string line in File.Exists(codesFile) ? File.ReadAllLines(codesFile) : new string[0])
            {
                string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2 || parts[0].StartsWith("#") || !parts[0].Equals(code, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (spent.Contains(parts[0]))
                {
                    Answer("exchangeResult", new JObject { ["code"] = 200, ["status"] = 1, ["message"] = "code used" });
                    return;
                }
                List<(int, int)> packets = new List<(int, int)>();
                foreach (string p in parts[1].Split(','))
                {
                    string[] kv = p.Split(':');
                    packets.Add((int.Parse(kv[0]), int.Parse(kv[1])));
                }
                Directory.CreateDirectory(Application.persistentDataPath);
                File.AppendAllLines(spentFile, new[] { parts[0] });
                Answer("exchangeResult", new JObject { ["code"] = 200, ["status"] = 0, ["packets"] = Packets(packets.ToArray()) });
                return;
            }
            Answer("exchangeResult", new JObject { ["code"] = 404, ["status"] = -1, ["message"] = "unknown code" });
        }

        static JArray Packets((int packetId, int packetNum)[] packets)
        {
            JArray a = new JArray();
            foreach ((int id, int num) in packets) a.Add(new JObject { ["packetId"] = id, ["packetNum"] = num });
            return a;
        }

        // sent at a FrameTick of a later frame than the call; answers left from an ended world (UnityHost.Reset) are dropped
        static void Answer(string method, JObject data)
        {
            string text = data.ToString(Formatting.None);
            m_answers.Add((Time.frameCount, () =>
            {
                Type type = null;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) type = type ?? asm.GetType("xUtils");
                Object holder = type != null ? Object.FindObjectOfType(type) : null;
                if (holder == null) Debug.LogError("ppsdk stand-in: no xUtils for " + method);
                else ((Component)holder).gameObject.SendMessage(method, text, SendMessageOptions.RequireReceiver);
            }));
            UnityHost.FrameTick -= Tick;
            UnityHost.FrameTick += Tick;
        }

        static void Tick()
        {
            int now = Time.frameCount;
            List<(int frame, Action send)> due = m_answers.FindAll(a => a.frame != now);
            m_answers.RemoveAll(a => a.frame != now);
            if (m_answers.Count == 0) UnityHost.FrameTick -= Tick;
            foreach ((int frame, Action send) in due)
            {
                try
                {
                    if (frame < now) send();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
