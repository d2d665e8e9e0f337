/*
 * Compression levels from none to best, plus a default marker.
 */
namespace C1.C1Zip
{
	internal enum CompressionLevelEnum
	{
		NoCompression = 0,
		BestSpeed = 1,
		BestCompression = 9,
		DefaultCompression = -1
	}
}
