// Stand-in for the native licence library of DE.Velmerix.Libs.AppLic (it cannot be had here).
// It always refuses: no licence is read, no feature is licensed and the feature list is empty.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal static eRetCode.eRetCode ReadLicense(_GUID p0)
	{
		return eRetCode.eRetCode.CeRetCode_NoLicense;
	}

	internal static eRetCode.eRetCode IsFeatureLicensed(_GUID p0)
	{
		return eRetCode.eRetCode.CeRetCode_NoLicense;
	}

	internal static eRetCode.eRetCode Cleanup()
	{
		return eRetCode.eRetCode.CeRetCode_OK;
	}

	internal static unsafe eRetCode.eRetCode GetLicenseFeatures(_tFeature** p0, ulong* p1)
	{
		*p0 = null;
		*p1 = 0;
		return eRetCode.eRetCode.CeRetCode_NoLicense;
	}

	internal static unsafe eRetCode.eRetCode AppLicFreeData(void** p0)
	{
		if (*p0 != null)
		{
			Marshal.FreeHGlobal((IntPtr)(*p0));
			*p0 = null;
		}
		return eRetCode.eRetCode.CeRetCode_OK;
	}
}
