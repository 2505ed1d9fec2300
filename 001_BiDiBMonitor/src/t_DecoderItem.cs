/*
 * Plain record of one decoder's values in public fields, without logic or checks.
 */
namespace BiDiBMonitor
{
	public class t_DecoderItem
	{
		/// <summary>
		/// Starts as five zero bytes rather than null.
		/// </summary>
		public byte[] DID = new byte[5];
		public string DIDStr;
		public byte CV1;
		public byte CV29;
		public byte CV17;
		public byte CV18;
		public int DccADDr;
		public bool dccLongAddr;
		public byte CVStatus;
		public byte RCPlusStatus;
	}
}
