/*
 * Keeps game progress in files under Application.persistentDataPath and turns money into display
 * text. MenuTools, MoneyTools and TimeTools each store one value per small binary file, most of
 * them inside a folder named after the industry; States keeps one XML file per asset. When a file
 * is missing, each load returns a default, and many of them save that default at once so the file
 * exists from then on. StdBigNumber values are stored as their ToString text, flags as one byte
 * and times as DateTime.ToBinary longs. MoneyTools.LoadScales must run before GetScaleName, which
 * indexes the names that LoadScales reads.
 */
using System.Collections.Generic;
using UnityEngine;
using BigNumber;
using System.Xml.Serialization;
using System.IO;
using System;

namespace CapitalistTools
{
    /// <summary>
    /// Static load and save pairs with one file per value. Per-industry values sit in a folder
    /// named by the industry, while coins and the multiplier sit at the root of persistentDataPath
    /// and are shared by every industry.
    /// </summary>
    class MenuTools
    {
        /// <summary>
        /// Holds nothing, since every member is static and is reached through the class name.
        /// </summary>
        public MenuTools()
        {

        }

        /// <summary>
        /// Reads totalmoney.dat at the root rather than in an industry folder. Unlike LoadMoney, it
        /// leaves a missing file missing and returns 1 without saving it.
        /// </summary>
        public static StdBigNumber LoadMoneyOld()
        {
            string destination = Path.Combine(Application.persistentDataPath, "totalmoney.dat");
            FileInfo file = new FileInfo(destination);

            if (!file.Exists)
            {
                StdBigNumber totalMoney = new StdBigNumber(1);
                return totalMoney;
            }

            else
            {
                using (BinaryReader reader = new BinaryReader(File.Open(destination, FileMode.Open)))
                {
                    // ReadString expects the length-prefixed string that
                    // BinaryWriter.Write(string) puts down, so the file must have been written by
                    // one of the Save methods here.
                    string total = reader.ReadString();

                    reader.Close();
                    return new StdBigNumber(total);
                }
            }
        }

        /// <summary>
        /// Returns the industry's total money, or 1 when no file exists yet; that default is saved
        /// at once, so later loads read the same value from disk.
        /// </summary>
        public static StdBigNumber LoadMoney(string industry)
        {
            // The "/" join names the same folder that SaveMoney builds with Path.Combine, so loads
            // and saves meet on one totalmoney.dat.
            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, "totalmoney.dat");
            FileInfo file = new FileInfo(destination);

            if (!file.Exists)
            {
                StdBigNumber totalMoney = new StdBigNumber(1);
                SaveMoney(totalMoney, industry);
                return totalMoney;
            }

            else
            {
                using (BinaryReader reader = new BinaryReader(File.Open(destination, FileMode.Open)))
                {
                    string total = reader.ReadString();

                    reader.Close();
                    return new StdBigNumber(total);
                }
            }
        }

        /// <summary>
        /// Creates the industry folder first because File.Create does not create missing
        /// directories, then writes the number's ToString text.
        /// </summary>
        public static void SaveMoney(StdBigNumber totalMoney, string industry)
        {
            string folder = Path.Combine(Application.persistentDataPath, industry);
            DirectoryInfo directory = new DirectoryInfo(folder);
            if (!directory.Exists)
                directory.Create();

            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, "totalmoney.dat");

            // File.Create truncates an existing file, so each save replaces the last value instead
            // of appending to it.
            using (BinaryWriter writer = new BinaryWriter(File.Create(destination)))
            {
                string total = totalMoney.ToString();            
                writer.Write(total);

                writer.Close();
            }
        }

        /// <summary>
        /// Same shape as LoadMoney, but for totalsessionmoney.dat, so the session amount is stored
        /// apart from the total and also starts at 1.
        /// </summary>
        public static StdBigNumber LoadSessionMoney(string industry)
        {
            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, "totalsessionmoney.dat");
            FileInfo file = new FileInfo(destination);

            if (!file.Exists)
            {
                StdBigNumber sessionMoney = new StdBigNumber(1);
                SaveSessionMoney(sessionMoney, industry);
                return sessionMoney;
            }

            else
            {
                using (BinaryReader reader = new BinaryReader(File.Open(destination, FileMode.Open)))
                {
                    string total = reader.ReadString();

                    reader.Close();
                    return new StdBigNumber(total);
                }
            }
        }

        /// <summary>
        /// Here the totalMoney parameter carries the session amount, which goes to
        /// totalsessionmoney.dat.
        /// </summary>
        public static void SaveSessionMoney(StdBigNumber totalMoney, string industry)
        {
            string folder = Path.Combine(Application.persistentDataPath, industry);
            DirectoryInfo directory = new DirectoryInfo(folder);
            if (!directory.Exists)
                directory.Create();

            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, "totalsessionmoney.dat");

            using (BinaryWriter writer = new BinaryWriter(File.Create(destination)))
            {
                string total = totalMoney.ToString();
                writer.Write(total);

                writer.Close();
            }
        }

        /// <summary>
        /// Takes no industry argument: one totalcoins.dat at the root serves every industry,
        /// starting at 1 and saved on first load.
        /// </summary>
        public static StdBigNumber LoadCoins()
        {
            string destination = Path.Combine(Application.persistentDataPath, "totalcoins.dat");
            FileInfo file = new FileInfo(destination);

            if (!file.Exists)
            {
                StdBigNumber coins = new StdBigNumber(1);
                SaveCoins(coins);
                return coins;
            }

            else
            {
                using (BinaryReader reader = new BinaryReader(File.Open(destination, FileMode.Open)))
                {
                    string total = reader.ReadString();

                    reader.Close();
                    return new StdBigNumber(total);
                }
            }
        }

        /// <summary>
        /// Writes straight into persistentDataPath rather than an industry subfolder, so unlike
        /// SaveMoney it creates no folder first.
        /// </summary>
        public static void SaveCoins(StdBigNumber totalCoins)
        {
            string destination = Path.Combine(Application.persistentDataPath, "totalcoins.dat");

            using (BinaryWriter writer = new BinaryWriter(File.Create(destination)))
            {
                string total = totalCoins.ToString();
                writer.Write(total);

                writer.Close();
            }
        }

        /// <summary>
        /// Root-level and shared across industries like the coins; a missing multiplyer.dat yields
        /// 1 and stores it.
        /// </summary>
        public static StdBigNumber LoadMultiplyer()
        {
            string destination = Path.Combine(Application.persistentDataPath, "multiplyer.dat");
            FileInfo file = new FileInfo(destination);

            if (!file.Exists)
            {
                StdBigNumber multiplyer = new StdBigNumber(1);
                SaveMultiplyer(multiplyer);
                return multiplyer;
            }

            else
            {
                using (BinaryReader reader = new BinaryReader(File.Open(destination, FileMode.Open)))
                {
                    string total = reader.ReadString();

                    reader.Close();
                    return new StdBigNumber(total);
                }
            }
        }

        public static void SaveMultiplyer(StdBigNumber multiplyer)
        {
            string destination = Path.Combine(Application.persistentDataPath, "multiplyer.dat");

            using (BinaryWriter writer = new BinaryWriter(File.Create(destination)))
            {
                string total = multiplyer.ToString();
                writer.Write(total);

                writer.Close();
            }
        }

        /// <summary>
        /// Unlike the money values, the default here is 0, so an industry with no invested.dat
        /// counts as having nothing invested.
        /// </summary>
        public static StdBigNumber LoadInvested(string industry)
        {
            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, "invested.dat");
            FileInfo file = new FileInfo(destination);

            if (!file.Exists)
            {
                StdBigNumber invested = new StdBigNumber(0);
                SaveInvested(invested, industry);
                return invested;
            }

            else
            {
                using (BinaryReader reader = new BinaryReader(File.Open(destination, FileMode.Open)))
                {
                    string total = reader.ReadString();

                    reader.Close();
                    return new StdBigNumber(total);
                }
            }
        }

        public static void SaveInvested(StdBigNumber invested, string industry)
        {
            string folder = Path.Combine(Application.persistentDataPath, industry);
            DirectoryInfo directory = new DirectoryInfo(folder);
            if (!directory.Exists)
                directory.Create();

            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, "invested.dat");

            using (BinaryWriter writer = new BinaryWriter(File.Create(destination)))
            {
                string total = invested.ToString();
                writer.Write(total);

                writer.Close();
            }
        }

        /// <summary>
        /// The unlock flag lives in a file named after the industry itself, so industry "Oil" reads
        /// Oil/Oil.dat. A missing file means locked, and false is written so the flag file exists
        /// next time.
        /// </summary>
        public static bool LoadIndustry(string industry)
        {
            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, industry + ".dat");
            FileInfo file = new FileInfo(destination);

            if (!file.Exists)
            {
                bool unlocked = false;
                SaveIndustry(unlocked, industry);
                return unlocked;
            }

            else
            {
                using (BinaryReader reader = new BinaryReader(File.Open(destination, FileMode.Open)))
                {
                    // ReadBoolean reads the single byte that Write(bool) puts down; any nonzero
                    // byte is true.
                    bool unlocked = reader.ReadBoolean();

                    reader.Close();
                    return unlocked;
                }
            }
        }

        public static void SaveIndustry(bool unlocked, string industry)
        {
            string folder = Path.Combine(Application.persistentDataPath, industry);
            DirectoryInfo directory = new DirectoryInfo(folder);
            if (!directory.Exists)
                directory.Create();

            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, industry + ".dat");

            using (BinaryWriter writer = new BinaryWriter(File.Create(destination)))
            {
                writer.Write(unlocked);

                writer.Close();
            }
        }

        /// <summary>
        /// Stored as StdBigNumber text like the money values rather than as a bool like
        /// LoadIndustry; it defaults to 0 and saves that default.
        /// </summary>
        public static StdBigNumber LoadMasterUnlock(string industry)
        {
            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, "masterunlock.dat");
            FileInfo file = new FileInfo(destination);

            if (!file.Exists)
            {
                StdBigNumber masterUnlock = new StdBigNumber(0);
                SaveMasterUnlock(masterUnlock, industry);
                return masterUnlock;
            }

            else
            {
                using (BinaryReader reader = new BinaryReader(File.Open(destination, FileMode.Open)))
                {
                    string total = reader.ReadString();

                    reader.Close();
                    return new StdBigNumber(total);
                }
            }
        }

        public static void SaveMasterUnlock(StdBigNumber masterUnlock, string industry)
        {
            string folder = Path.Combine(Application.persistentDataPath, industry);
            DirectoryInfo directory = new DirectoryInfo(folder);
            if (!directory.Exists)
                directory.Create();

            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, "masterunlock.dat");

            using (BinaryWriter writer = new BinaryWriter(File.Create(destination)))
            {
                string total = masterUnlock.ToString();
                writer.Write(total);

                writer.Close();
            }
        }
    }

    /// <summary>
    /// The industry's current money and its text. Amounts of 1000 and more are shown as their
    /// leading digits with two decimals and the name of their power of 1000 from Scales.xml.
    /// </summary>
    class MoneyTools
    {
        /// <summary>
        /// Filled only by LoadScales; GetScaleName indexes it, so LoadScales has to run before any
        /// scale name is asked for.
        /// </summary>
        static Scales scales;

        public static void LoadScales()
        {
            // Resources.Load finds the asset by its name without extension. Its XML text must
            // match the Scales class: a ScalesCollection root holding a Scales list of Name items.
            TextAsset asset = Resources.Load<TextAsset>("Scales");
            XmlSerializer serializer = new XmlSerializer(typeof(Scales));

            using (StringReader reader = new StringReader(asset.text))
            {
                // Assigns a whole new object, so calling LoadScales again simply reloads the same
                // names.
                scales = (Scales)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Current money starts at 1, like the total in MenuTools, but has a file of its own.
        /// </summary>
        public static StdBigNumber LoadMoney(string industry)
        {
            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, "money.dat");
            FileInfo file = new FileInfo(destination);

            if (!file.Exists)
            {
                StdBigNumber money = new StdBigNumber(1);
                SaveMoney(money, industry);
                return money;
            }

            else
            {
                using (BinaryReader reader = new BinaryReader(File.Open(destination, FileMode.Open)))
                {
                    // Disposing the reader at the end of the using block also closes the file
                    // stream under it.
                    return new StdBigNumber(reader.ReadString());
                }
            }
        }

        public static void SaveMoney(StdBigNumber money, string industry)
        {
            string folder = Path.Combine(Application.persistentDataPath, industry);
            // Directory.CreateDirectory does nothing when the folder already exists, so it needs
            // no Exists check first.
            Directory.CreateDirectory(folder);

            using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(folder, "money.dat"))))
            {
                writer.Write(money.ToString());
            }
        }

        /// <summary>
        /// 999 reads "999", 1000 reads "1.00" and 10^14 reads "100.00".
        /// </summary>
        public static string GetFormatedMoneyText(StdBigNumber money)
        {
            // Works only on the digit string, so formatting needs one ToString and no arithmetic
            // on the big number.
            string digits = money.ToString();

            if (digits.Length < 4)
            {
                return digits;
            }

            // lead is how many digits come before the last complete groups of three. For 1234567,
            // with 7 digits, (7-1)/3*3 = 6, so lead = 1 and the text is "1.23"; 12345 gives lead 2
            // and "12.34". Digits past the two decimals are cut rather than rounded, so 1999 reads
            // "1.99".
            int lead = digits.Length - (digits.Length - 1) / 3 * 3;
            // At least three digits always follow the lead once the length is 4 or more, so
            // Substring(lead, 2) always has two digits to take.
            return digits.Substring(0, lead) + "." + digits.Substring(lead, 2);
        }

        /// <summary>
        /// "" below 1000, then K, M, B, T... so 10^14 is "T" and 10^23 is "S".
        /// </summary>
        public static string GetScaleName(StdBigNumber money)
        {
            // Uses the same (length - 1) / 3 count as GetFormatedMoneyText, so the name matches
            // the group where the text stops; 1234567 gives powers 2 and takes scales[1].
            int powers = (money.ToString().Length - 1) / 3;

            if (powers == 0)
            {
                return string.Empty;
            }

            // The index is powers - 1 because the list has no entry for amounts below 1000. The
            // list needs a name for every power of 1000 the money can reach.
            return scales.scales[powers - 1];
        }
    }

    /// <summary>
    /// Times kept as DateTime.ToBinary: each industry's last save, from which the time away is
    /// measured, and the end of the ad's 2x boost.
    /// </summary>
    class TimeTools
    {
        /// <summary>
        /// Stamps the industry's time.dat with the time TimeCheck.GetNetworkTime returns, creating
        /// the folder first.
        /// </summary>
        public static void SaveTime(string industry)
        {
            string folder = Path.Combine(Application.persistentDataPath, industry);
            Directory.CreateDirectory(folder);

            using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(folder, "time.dat"))))
            {
                // ToBinary keeps the DateTime's Kind along with its ticks, and FromBinary in
                // SecondsAway restores both before subtracting.
                writer.Write(TimeCheck.GetNetworkTime().ToBinary());
            }
        }

        /// <summary>
        /// Seconds from the industry's last SaveTime to now; none when it was never saved.
        /// </summary>
        public static double SecondsAway(string industry)
        {
            string destination = Path.Combine(Application.persistentDataPath + "/" + industry, "time.dat");

            if (!File.Exists(destination))
            {
                return 0;
            }

            using (BinaryReader reader = new BinaryReader(File.Open(destination, FileMode.Open)))
            {
                // Subtracts the saved stamp from a fresh GetNetworkTime reading; a stamp of
                // 12:00:00 read at 12:05:30 gives 330 seconds.
                return (TimeCheck.GetNetworkTime() - DateTime.FromBinary(reader.ReadInt64())).TotalSeconds;
            }
        }

        /// <summary>
        /// Writes time2.dat at the root, so the boost end is one value for all industries rather
        /// than one per industry.
        /// </summary>
        public static void SaveAdBoostEnd(DateTime time)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(Application.persistentDataPath, "time2.dat"))))
            {
                writer.Write(time.ToBinary());
            }
        }

        /// <summary>
        /// A boost that was never saved has long ended.
        /// </summary>
        public static DateTime LoadAdBoostEnd()
        {
            string destination = Path.Combine(Application.persistentDataPath, "time2.dat");

            if (!File.Exists(destination))
            {
                // DateTime.MinValue sorts before every real time, so any comparison with the
                // current time finds this end already past.
                return DateTime.MinValue;
            }

            using (BinaryReader reader = new BinaryReader(File.Open(destination, FileMode.Open)))
            {
                return DateTime.FromBinary(reader.ReadInt64());
            }
        }
    }

    /// <summary>
    /// States as XML, one file per asset, in the industry's BusinessStates, ManagerStates,
    /// UpgradeStates and InvestorClubStates folders.
    /// </summary>
    class States
    {
        /// <summary>
        /// Null when the business was never saved, which GameManager takes as a new game.
        /// </summary>
        public static BusinessState LoadBusinessState(string name, string industry)
        {
            return Load<BusinessState>(name, industry, "BusinessStates");
        }

        public static void SaveBusinessState(BusinessState state, string name, string industry)
        {
            Save(state, name, industry, "BusinessStates");
        }

        /// <summary>
        /// Unlike business states, a missing manager file yields a fresh UnlockState instead of
        /// null, so the caller always gets an object; the upgrade and investor club loaders below
        /// do the same.
        /// </summary>
        public static UnlockState LoadManagerState(string name, string industry)
        {
            return Load<UnlockState>(name, industry, "ManagerStates") ?? new UnlockState();
        }

        public static void SaveManagerState(UnlockState state, string name, string industry)
        {
            Save(state, name, industry, "ManagerStates");
        }

        public static UnlockState LoadUpgradeState(string name, string industry)
        {
            return Load<UnlockState>(name, industry, "UpgradeStates") ?? new UnlockState();
        }

        public static void SaveUpgradeState(UnlockState state, string name, string industry)
        {
            Save(state, name, industry, "UpgradeStates");
        }

        public static UnlockState LoadInvestorClubState(string name, string industry)
        {
            return Load<UnlockState>(name, industry, "InvestorClubStates") ?? new UnlockState();
        }

        public static void SaveInvestorClubState(UnlockState state, string name, string industry)
        {
            Save(state, name, industry, "InvestorClubStates");
        }

        /// <summary>
        /// Shared reader for all four kinds, reading industry/kind/name.xml. The class constraint
        /// lets it return null for a missing file, which the typed wrappers may replace with a
        /// default.
        /// </summary>
        static T Load<T>(string name, string industry, string kind) where T : class
        {
            // name goes straight into the file name, so two assets with the same name within one
            // kind share a file.
            string destination = Path.Combine(Application.persistentDataPath, industry, kind, name + ".xml");

            if (!File.Exists(destination))
            {
                return null;
            }

            using (FileStream stream = File.Open(destination, FileMode.Open))
            {
                // Builds a new XmlSerializer on each call; T must be a public type with a
                // parameterless constructor for XmlSerializer to handle it.
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        /// <summary>
        /// Creates the kind folder, then overwrites name.xml with the whole serialized state, which
        /// Load reads back with the same T.
        /// </summary>
        static void Save<T>(T state, string name, string industry, string kind)
        {
            string folder = Path.Combine(Application.persistentDataPath, industry, kind);
            Directory.CreateDirectory(folder);

            using (FileStream stream = File.Create(Path.Combine(folder, name + ".xml")))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, state);
            }
        }
    }
}

/// <summary>
/// Deserialization target for the Scales resource: a ScalesCollection root, a Scales element, and
/// one Name per scale. The names keep their file order, so index 0 names 1000.
/// </summary>
[XmlRoot("ScalesCollection")]
public class Scales
{
    [XmlArray("Scales")][XmlArrayItem("Name")]
    public List<string> scales = new List<string>();
}
