using BiDiBMonitor.Properties;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
namespace BiDiBMonitor.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	public class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(Resources.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("BiDiBMonitor.Properties.Resources", typeof(Resources).Assembly);
					Resources.resourceMan = resourceManager;
				}
				return Resources.resourceMan;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return Resources.resourceCulture;
			}
			set
			{
				Resources.resourceCulture = value;
			}
		}
		public static Bitmap _new
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("new", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap accept
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("accept", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap accept16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("accept16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap add
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("add", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap adduser
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("adduser", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap BiDiBConnect
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BiDiBConnect", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap BiDiBHumanView
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BiDiBHumanView", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap BiDiBReadList
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BiDiBReadList", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap BiDiBTechnicalView
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BiDiBTechnicalView", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap BiDiBTechnicalView1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BiDiBTechnicalView1", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap BiDiBUnConnect
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BiDiBUnConnect", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static string BoosterAddress1
		{
			get
			{
				return Resources.ResourceManager.GetString("BoosterAddress1", Resources.resourceCulture);
			}
		}
		public static string BoosterCurrent1
		{
			get
			{
				return Resources.ResourceManager.GetString("BoosterCurrent1", Resources.resourceCulture);
			}
		}
		public static string BoosterCurrentBar1
		{
			get
			{
				return Resources.ResourceManager.GetString("BoosterCurrentBar1", Resources.resourceCulture);
			}
		}
		public static string BoosterFreename1
		{
			get
			{
				return Resources.ResourceManager.GetString("BoosterFreename1", Resources.resourceCulture);
			}
		}
		public static string BoosterLineNum1
		{
			get
			{
				return Resources.ResourceManager.GetString("BoosterLineNum1", Resources.resourceCulture);
			}
		}
		public static string BoosterMaxCur1
		{
			get
			{
				return Resources.ResourceManager.GetString("BoosterMaxCur1", Resources.resourceCulture);
			}
		}
		public static Bitmap BoosterOFF_00
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_00", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterOFF_00_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_00_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static Bitmap BoosterOFF_01_BY_SHORT
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_01_BY_SHORT", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterOFF_01_BY_SHORT_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_01_BY_SHORT_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static Bitmap BoosterOFF_02_BY_HOT
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_02_BY_HOT", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterOFF_02_BY_HOT_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_02_BY_HOT_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static Bitmap BoosterOFF_03_BY_NOVCC
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_03_BY_NOVCC", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterOFF_03_BY_NOVCC_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_03_BY_NOVCC_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static Bitmap BoosterOFF_04_BY_ASKFORON
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_04_BY_ASKFORON", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterOFF_04_BY_ASKFORON_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_04_BY_ASKFORON_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static Bitmap BoosterOFF_05_BY_LOCALKEY
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_05_BY_LOCALKEY", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterOFF_05_BY_LOCALKEY_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_05_BY_LOCALKEY_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static Bitmap BoosterOFF_06_BY_NODCC
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_06_BY_NODCC", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterOFF_06_BY_NODCC_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterOFF_06_BY_NODCC_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static Bitmap BoosterON
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterON", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap BoosterON_80
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterON_80", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterON_80_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterON_80_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static Bitmap BoosterON_81_CUR_LIMIT
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterON_81_CUR_LIMIT", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterON_81_CUR_LIMIT_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterON_81_CUR_LIMIT_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static Bitmap BoosterON_82_HOT
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterON_82_HOT", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterON_82_HOT_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterON_82_HOT_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static Bitmap BoosterON_83_ASKFORSTOP
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterON_83_ASKFORSTOP", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterON_83_ASKFORSTOP_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterON_83_ASKFORSTOP_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static Bitmap BoosterON_84_BY_LOCALKEY
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterON_84_BY_LOCALKEY", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Icon BoosterON_84_BY_LOCALKEY_24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("BoosterON_84_BY_LOCALKEY_24", Resources.resourceCulture);
				return (Icon)@object;
			}
		}
		public static string BoosterStatus1
		{
			get
			{
				return Resources.ResourceManager.GetString("BoosterStatus1", Resources.resourceCulture);
			}
		}
		public static Bitmap bulkoff2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("bulkoff2", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap bulkon2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("bulkon2", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap burn16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("burn16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap ButtonGreen_kl
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("ButtonGreen_kl", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap ButtonRed_kl
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("ButtonRed_kl", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap clock
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("clock", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap clock1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("clock1", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap ClockSettings
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("ClockSettings", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap close
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("close", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap close16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("close16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap configure
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("configure", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap configure16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("configure16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap Connect
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("Connect", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap cut16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("cut16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap cutb
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("cutb", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap cutb16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("cutb16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DCC_BUSY_0D
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DCC_BUSY_0D", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DCC_GO_03
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DCC_GO_03", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DCC_GO_IGN_WD_04
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DCC_GO_IGN_WD_04", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DCC_OFF_00
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DCC_OFF_00", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DCC_PROG_08
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DCC_PROG_08", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DCC_PROGBUSY_09
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DCC_PROGBUSY_09", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DCC_QUERY_FF
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DCC_QUERY_FF", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DCC_SOFT_01
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DCC_SOFT_01", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DCC_SOFTSTOP_02
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DCC_SOFTSTOP_02", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DCC_STOP_01
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DCC_STOP_01", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DecoderNew
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DecoderNew", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DecoderPlay
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DecoderPlay", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap DecoderPOM
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("DecoderPOM", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap delete
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("delete", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap deleteuser
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("deleteuser", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap Event_Error
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("Event-Error", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap Event_OK
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("Event-OK", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap Event_Unknown
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("Event-Unknown", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap Event_Warning
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("Event-Warning", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap exit
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("exit", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap exit1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("exit1", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap fav16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("fav16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap file
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("file", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap folder
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("folder", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap forward
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("forward", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap Frage_DE
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("Frage_DE", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap Frage_EN
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("Frage_EN", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap Frage_Pfeil_links
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("Frage_Pfeil_links", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap Frage_Pfeil_oben
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("Frage_Pfeil_oben", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap Frage_Pfeil_rechts
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("Frage_Pfeil_rechts", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap groupofusers
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("groupofusers", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap help16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("help16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap human
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("human", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap info_1_
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("info_1_", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap infoabout
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("infoabout", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap information
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("information", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap kehrschleife_CV
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("kehrschleife-CV", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap kehrschleife_CV1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("kehrschleife-CV1", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap kehrschleife_CV2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("kehrschleife-CV2", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap kehrschleife_CV3
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("kehrschleife-CV3", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap kehrschleife_CV4
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("kehrschleife-CV4", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap MacroAssesoryPlugin
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("MacroAssesoryPlugin", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap NodeCV
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("NodeCV", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap NodePlugin
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("NodePlugin", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap openfile
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("openfile", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap openfile1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("openfile1", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap openfile16x16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("openfile16x16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap openfile24r
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("openfile24r", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap openfilegelb16x16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("openfilegelb16x16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap openfilegelb16x161
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("openfilegelb16x161", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap openfilegelb16x162
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("openfilegelb16x162", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap openfilegelb16x163
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("openfilegelb16x163", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap pause
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("pause", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap pause16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("pause16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap play
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("play", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap read
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("read", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap read1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("read1", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap readcv
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("readcv", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap readcv1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("readcv1", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap refresh
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("refresh", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap save
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("save", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap save_multi
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("save_multi", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap save1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("save1", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap save24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("save24", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap save241
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("save241", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap saveas24
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("saveas24", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap StepControlPlugin
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("StepControlPlugin", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap textfile
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("textfile", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap textfile1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("textfile1", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap TrainCV
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("TrainCV", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap trash
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("trash", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap trashb16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("trashb16", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap UnConnect
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("UnConnect", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap undo
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("undo", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap WatchdogOFF
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("WatchdogOFF", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap WatchdogON
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("WatchdogON", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		public static Bitmap WriteCV
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("WriteCV", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal Resources()
		{
		}
	}
}
