/*
 * Holds one frame's header fields, id and payload, in the order AsySocket reads them from the
 * stream.
 */
using System;

namespace Assets.Scripts.Net
{
	public class MessageNet
	{
		public byte hlen { get; set; }
		
		public byte tos { get; set; }
		
		public short tlen { get; set; }
		
		public uint seq { get; set; }
		
		public Int16 msgid { get; set; }
		
		public byte[] content { get; set; }
		
	}
}
