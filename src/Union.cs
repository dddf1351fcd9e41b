using System.Runtime.InteropServices;

namespace vd3
{
	/// <summary>
	/// Overlays a float and its four bytes: byte1 is the lowest byte of fValue, byte4 the highest.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct Union
	{
		[FieldOffset(0)] public float fValue;
		[FieldOffset(0)] public byte byte1;
		[FieldOffset(1)] public byte byte2;
		[FieldOffset(2)] public byte byte3;
		[FieldOffset(3)] public byte byte4;
	}
}
