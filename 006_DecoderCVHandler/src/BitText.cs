/*
 * A plain data holder for sixteen parallel slots, each with a label string (bitN), a byte
 * (valueN), a tooltip text (ToolTipTextN) and a WinForms ToolTip (ToolTipN), plus one extra byte
 * rbits; it has no logic and nothing links the slots.
 */
using System.Windows.Forms;


namespace DecoderCVHandler
{
	public class BitText
	{
		/// <summary>
		/// Index N of bitN matches the same N in valueN, ToolTipTextN and ToolTipN; nothing checks
		/// this, so callers keep the four members of a slot in step themselves.
		/// </summary>
		public string bit0 { get; set; }
		public string bit1 { get; set; }
		public string bit2 { get; set; }
		public string bit3 { get; set; }
		public string bit4 { get; set; }
		public string bit5 { get; set; }
		public string bit6 { get; set; }
		public string bit7 { get; set; }
		public string bit8 { get; set; }
		public string bit9 { get; set; }
		public string bit10 { get; set; }
		public string bit11 { get; set; }
		public string bit12 { get; set; }
		public string bit13 { get; set; }
		public string bit14 { get; set; }
		public string bit15 { get; set; }

		/// <summary>
		/// Byte counterparts of bit0 to bit15; they start at zero until assigned.
		/// </summary>
		public byte value0 { get; set; }
		public byte value1 { get; set; }
		public byte value2 { get; set; }
		public byte value3 { get; set; }
		public byte value4 { get; set; }
		public byte value5 { get; set; }
		public byte value6 { get; set; }
		public byte value7 { get; set; }
		public byte value8 { get; set; }
		public byte value9 { get; set; }
		public byte value10 { get; set; }
		public byte value11 { get; set; }
		public byte value12 { get; set; }
		public byte value13 { get; set; }
		public byte value14 { get; set; }
		public byte value15 { get; set; }

		public byte rbits { get; set; }	// reserved Bits

		/// <summary>
		/// Plain strings only; nothing here copies them into the ToolTip objects below.
		/// </summary>
		public string ToolTipText0 { get; set; }
		public string ToolTipText1 { get; set; }
		public string ToolTipText2 { get; set; }
		public string ToolTipText3 { get; set; }
		public string ToolTipText4 { get; set; }
		public string ToolTipText5 { get; set; }
		public string ToolTipText6 { get; set; }
		public string ToolTipText7 { get; set; }
		public string ToolTipText8 { get; set; }
		public string ToolTipText9 { get; set; }
		public string ToolTipText10 { get; set; }
		public string ToolTipText11 { get; set; }
		public string ToolTipText12 { get; set; }
		public string ToolTipText13 { get; set; }
		public string ToolTipText14 { get; set; }
		public string ToolTipText15 { get; set; }

		/// <summary>
		/// Control-level ToolTip instances, null until a caller assigns them.
		/// </summary>
		public ToolTip ToolTip0 { get; set; }
		public ToolTip ToolTip1 { get; set; }
		public ToolTip ToolTip2 { get; set; }
		public ToolTip ToolTip3 { get; set; }
		public ToolTip ToolTip4 { get; set; }
		public ToolTip ToolTip5 { get; set; }
		public ToolTip ToolTip6 { get; set; }
		public ToolTip ToolTip7 { get; set; }
		public ToolTip ToolTip8 { get; set; }
		public ToolTip ToolTip9 { get; set; }
		public ToolTip ToolTip10 { get; set; }
		public ToolTip ToolTip11 { get; set; }
		public ToolTip ToolTip12 { get; set; }
		public ToolTip ToolTip13 { get; set; }
		public ToolTip ToolTip14 { get; set; }
		public ToolTip ToolTip15 { get; set; }

		/// <summary>
		/// Leaves every member at its default: strings and ToolTips null, bytes zero.
		/// </summary>
		public BitText()
		{
		}
	}
}
