/*
 * A checksum contract that takes a starting value and a range of bytes from a buffer.
 */
namespace C1.C1Zip.ZLib
{
	interface IChecksum
	{
		long checkSum(long value, byte[] buf, int index, int len);
	}
}
