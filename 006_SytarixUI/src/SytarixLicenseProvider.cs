using System;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;

namespace Sytarix.UI
{
    #region Sytarix License Provider

	public class SytarixLicenseProvider : LicenseProvider
	{
        public override System.ComponentModel.License GetLicense (System.ComponentModel.LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if(context.UsageMode == LicenseUsageMode.Runtime)
            {
                string licFile = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "sytarix.vlc";
                if (File.Exists(licFile))
                {
                    StreamReader reader = File.OpenText(licFile);
                    string key = reader.ReadToEnd();
                    reader.Close();

                    KeyData data = ParseKey(key);
                    if (data != null)
                    {
                        if (System.DateTime.Now > data.ExpireDtm)
                            return null;
                        return new SytarixLicense();
                    }
                    return null;
                }
                return null;
            }
            
            return null;
        }

        private KeyData ParseKey(string key)
        {
            try
            {
                SHA1CryptoServiceProvider sh = new SHA1CryptoServiceProvider();
                string[] buffer = key.Split('-');

                string dat = buffer[0];
                string chk = buffer[1];
                string bse = buffer[2];

                #region Base Check
                switch(bse.Substring(bse.Length-1))
                {
                    case "F":
                        bse = bse.Substring(0, bse.Length - 4);
                        break;
                    case "T":
                        bse = bse.Substring(0, bse.Length - 3);
                        break;
                    case "K":
                        bse = bse.Substring(0, bse.Length - 2);
                        break;
                    case "J":
                        bse = bse.Substring(0, bse.Length - 1);
                        break;
                    default:
                        throw new System.FormatException("Key is not valid");
                }
                #endregion

                long baseCode = Bases.Base2Num(bse, 26);
                long calcCode = crc32.CRC(dat + "-" + chk);

                if (baseCode == calcCode)
                {
                    // Get the Sytarix ID
                    long datPart = Bases.Base2Num(dat, 16);
                    datPart -= 48957910;

                    byte[] mac = System.BitConverter.GetBytes(datPart);
                    byte[] mac_sha = sh.ComputeHash(mac);

                    // Get the Expire Date
                    long chkPart = Bases.Base2Num(chk, 35);
                    chkPart -= 23434342;
                    
                    for(int i=0; i<mac_sha.Length; i++)
                        chkPart -= (int)mac_sha[i];

                    DateTime dt = System.DateTime.FromFileTime(chkPart);
                    
                    return new KeyData(datPart, dt);
                }
                else
                {
                    return null;
                }
            }
            catch
            { 
                return null;
            }
        }

        public class SytarixLicense: System.ComponentModel.License
        {
            public override string LicenseKey { get { return "SytarixLicense"; } }
            public override void Dispose() { }
        }

        #region CRC Code

        private class crc32
        {
            #region Constructor
            /// <summary>
            /// Constructor that does nothing.  
            /// </summary>
            private crc32()
            {
            }
            #endregion

            #region Funtions
            //
            // Caculate the CRC value of a string
            //
            public static long CRC(string text)
            {
                byte[] bytes = encoder.GetBytes(text);
                return CRC(bytes);
            }

            //
            // Calculate teh CRC value of a Byte Array
            //
            public static long CRC(byte[] by)
            {
                ulong tmp_crc = poly;
                long size = by.Length;

                for (long i = 0; i < size; i++)
                    tmp_crc = (tmp_crc >> 8) ^ crcLookup[(tmp_crc & 0xff) ^ by[i]];

                return Convert.ToInt64(tmp_crc ^ poly);
            }
            #endregion

            #region Properties - Delclarations

            // CRC VALUES (standard CRC, 32bit polynomial)

            static readonly ulong[] crcLookup = {
                0u, 1996959894u, 3993919788u, 2567524794u, 124634137u, 1886057615u, 3915621685u, 2657392035u
                , 249268274u, 2044508324u, 3772115230u, 2547177864u, 162941995u, 2125561021u, 3887607047u
                , 2428444049u, 498536548u, 1789927666u, 4089016648u, 2227061214u, 450548861u, 1843258603u
                , 4107580753u, 2211677639u, 325883990u, 1684777152u, 4251122042u, 2321926636u, 335633487u
                , 1661365465u, 4195302755u, 2366115317u, 997073096u, 1281953886u, 3579855332u, 2724688242u
                , 1006888145u, 1258607687u, 3524101629u, 2768942443u, 901097722u, 1119000684u, 3686517206u
                , 2898065728u, 853044451u, 1172266101u, 3705015759u, 2882616665u, 651767980u, 1373503546u
                , 3369554304u, 3218104598u, 565507253u, 1454621731u, 3485111705u, 3099436303u, 671266974u
                , 1594198024u, 3322730930u, 2970347812u, 795835527u, 1483230225u, 3244367275u, 3060149565u
                , 1994146192u, 31158534u, 2563907772u, 4023717930u, 1907459465u, 112637215u, 2680153253u
                , 3904427059u, 2013776290u, 251722036u, 2517215374u, 3775830040u, 2137656763u, 141376813u
                , 2439277719u, 3865271297u, 1802195444u, 476864866u, 2238001368u, 4066508878u, 1812370925u
                , 453092731u, 2181625025u, 4111451223u, 1706088902u, 314042704u, 2344532202u, 4240017532u
                , 1658658271u, 366619977u, 2362670323u, 4224994405u, 1303535960u, 984961486u, 2747007092u
                , 3569037538u, 1256170817u, 1037604311u, 2765210733u, 3554079995u, 1131014506u, 879679996u
                , 2909243462u, 3663771856u, 1141124467u, 855842277u, 2852801631u, 3708648649u, 1342533948u
                , 654459306u, 3188396048u, 3373015174u, 1466479909u, 544179635u, 3110523913u, 3462522015u
                , 1591671054u, 702138776u, 2966460450u, 3352799412u, 1504918807u, 783551873u, 3082640443u
                , 3233442989u, 3988292384u, 2596254646u, 62317068u, 1957810842u, 3939845945u, 2647816111u
                , 81470997u, 1943803523u, 3814918930u, 2489596804u, 225274430u, 2053790376u, 3826175755u
                , 2466906013u, 167816743u, 2097651377u, 4027552580u, 2265490386u, 503444072u, 1762050814u
                , 4150417245u, 2154129355u, 426522225u, 1852507879u, 4275313526u, 2312317920u, 282753626u
                , 1742555852u, 4189708143u, 2394877945u, 397917763u, 1622183637u, 3604390888u, 2714866558u
                , 953729732u, 1340076626u, 3518719985u, 2797360999u, 1068828381u, 1219638859u, 3624741850u
                , 2936675148u, 906185462u, 1090812512u, 3747672003u, 2825379669u, 829329135u, 1181335161u
                , 3412177804u, 3160834842u, 628085408u, 1382605366u, 3423369109u, 3138078467u, 570562233u
                , 1426400815u, 3317316542u, 2998733608u, 733239954u, 1555261956u, 3268935591u, 3050360625u
                , 752459403u, 1541320221u, 2607071920u, 3965973030u, 1969922972u, 40735498u, 2617837225u
                , 3943577151u, 1913087877u, 83908371u, 2512341634u, 3803740692u, 2075208622u, 213261112u
                , 2463272603u, 3855990285u, 2094854071u, 198958881u, 2262029012u, 4057260610u, 1759359992u
                , 534414190u, 2176718541u, 4139329115u, 1873836001u, 414664567u, 2282248934u, 4279200368u
                , 1711684554u, 285281116u, 2405801727u, 4167216745u, 1634467795u, 376229701u, 2685067896u
                , 3608007406u, 1308918612u, 956543938u, 2808555105u, 3495958263u, 1231636301u, 1047427035u
                , 2932959818u, 3654703836u, 1088359270u, 936918000u, 2847714899u, 3736837829u, 1202900863u
                , 817233897u, 3183342108u, 3401237130u, 1404277552u, 615818150u, 3134207493u, 3453421203u
                , 1423857449u, 601450431u, 3009837614u, 3294710456u, 1567103746u, 711928724u, 3020668471u
                , 3272380065u, 1510334235u, 755167117u
            };
            static readonly System.Text.Encoding	encoder	= System.Text.Encoding.GetEncoding(1252);
            static readonly ulong				poly	= 0xFFFFFFFF;

            #endregion
        }

        #endregion

        #region Key Data

        private class KeyData
        {
            public readonly long ID;
            public readonly DateTime ExpireDtm;

            public KeyData(long id, DateTime dt)
            {
                ID = id;
                ExpireDtm = dt;
            }
        }

        #endregion

        #region Bases Class

        private class Bases 
        {
            private static string list = "123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            const string zero = "0";

            #region Convert a number to a base
            /// <summary>
            /// Convert a number into a base number
            /// </summary>
            /// <param name="number">Number to convert</param>
            /// <param name="nbrBase">Base of converted number</param>
            /// <returns></returns>
            public static string Num2Base(Int64 number, int nbrBase) 
            {		
    
                string returnValue = "";
                long digit = 0;

                long myNum = System.Math.Abs(number);
                do 
                {
                    digit = (long)(myNum % nbrBase);

                    if (digit == 0) 
                    {
                        returnValue = zero + returnValue;
                    }
                    else 
                    {
                        returnValue = list.Substring((int)digit - 1, 1) + returnValue;
                    }	
                    myNum = myNum / nbrBase;

                } while (myNum != 0);
                return returnValue;		
            }
            #endregion

            #region Convert a Base number to a regular number
            /// <summary>
            /// Convert a base number to a regular number
            /// </summary>
            /// <param name="data">Data to convert</param>
            /// <param name="nbrBase">Current base of the data</param>
            /// <returns></returns>
            public static Int64 Base2Num(string data, int nbrBase) 
            {
                Int64 returnValue = 0;

                if(nbrBase == 10)
                    returnValue = Convert.ToInt64(data);
                else
                {
                    char[] dArray = data.ToCharArray();
                    long length = data.Length;
                    long plcValue = 0;

                    for (int i = 1; i <= length; i++)  
                    {
                        plcValue = 0;
                        if (dArray[i - 1] != '0')
                            plcValue = (long)Math.Round((list.IndexOf(dArray[i-1]) + 1) * Math.Pow(nbrBase, (length - i)));
                        returnValue = returnValue + plcValue;
                    }
                }
                return returnValue;
            }
            #endregion

            #region Convert base x to base y
            /// <summary>
            /// Convert a base x number to base y number
            /// </summary>
            /// <param name="data">Data to convert</param>
            /// <param name="newBase">New base of the data</param>
            /// <param name="curBase">Current base of the data</param>
            /// <returns></returns>
            public static string BaseX2BaseX(string data, long newBase, long curBase) 
            {
                return Num2Base(Base2Num(data, (int)curBase), (int)newBase);
            }
            #endregion

            #region Set standard encryption characters
            /// <summary>
            /// Function to change the list of available encryption characters.
            /// </summary>
            /// <param name="characters">List of character to include</param>
            /// <param name="AddNeededCharacters">Flag to make sure that the neccessary 
            /// encryption characters are in the list (1 - 9 and upper case A-Z)</param>
            public static void ChangeAvailableEncryptionCharacters(string characters, bool AddNeededCharacters) 
            {
                if (AddNeededCharacters) 
                {
                    list = "123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ" + characters;
                }
                else 
                {
                    list = characters;
                }
            }
            #endregion

        }
        #endregion
	}
    #endregion
}
