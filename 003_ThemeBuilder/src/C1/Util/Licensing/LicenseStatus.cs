/*
 * Lists license outcomes; Valid is zero, so it is the default.
 */
namespace C1.Util.Licensing
{
	internal enum LicenseStatus
	{
		Valid		= 0,
		Expired		= 1,
		Unlicensed	= 2
	}
}
