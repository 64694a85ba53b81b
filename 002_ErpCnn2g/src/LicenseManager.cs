/*
 * Keeps license state in private static fields (flags, counters, key strings, type, seat and user
 * limits, kind, last check time, a validation cache and raw license data) and exposes them through
 * static Get/Set pairs, listener add/remove methods and key checks. The static constructor sets
 * every field before first use. The private constructor leaves the type usable only through its
 * static members. As written, the public bodies do not read or write those fields: getters return
 * false, 0, null or a default value, and setters and listener methods do nothing.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

internal partial class LicenseManager
{
	private static bool onlineStatus;

	private static bool trialExpired;

	private static bool onlineFlag;

	private static bool registered;

	private static bool licenseChecked;

	private static bool activated;

	private static int failureCount;

	private static int retryCount;

	private static string activationKey;

	private static string hardwareId;

	private static int licenseType;

	private static int seatCount;

	private static int maxUsers;

	private static LicenseTypes.LicenseKind licenseKind;

	private static DateTime lastCheckTime;

	/// <summary>
	/// A non-generic SortedList, kept ordered by key; the static constructor creates it empty.
	/// </summary>
	private static SortedList validationCache;

	private static byte[] licenseData;

	/// <summary>
	/// One delegate slot for each listener kind. None is assigned in the static constructor, so
	/// each starts null.
	/// </summary>
	private static LicenseManager.LicenseChangedHandler licenseChangedHandler;

	private static LicenseManager.LicenseStatus licenseStatusHandler;

	private static LicenseManager.ActivationInfo activationListener;

	private static LicenseManager.ServerSettings serverSettingsListener;

	/// <summary>
	/// The body is empty, so calling it leaves every static field as it is.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void ResetState()
	{
	}

	/// <summary>
	/// This and the remove method have empty bodies, so licenseChangedHandler stays null whatever
	/// handler is passed.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void AddLicenseChangedHandler(LicenseManager.LicenseChangedHandler handler)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void RemoveLicenseChangedHandler(LicenseManager.LicenseChangedHandler handler)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetProductCode()
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void AddLicenseStatusHandler(LicenseManager.LicenseStatus handler)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void RemoveLicenseStatusHandler(LicenseManager.LicenseStatus handler)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool ValidateKey(string key, string code)
	{
		// Returns false for every key and code pair, including null or empty input.
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void AddActivationListener(LicenseManager.ActivationInfo listener)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void RemoveActivationListener(LicenseManager.ActivationInfo listener)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void ApplyLicenseData(byte[] data)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void AddServerSettingsListener(LicenseManager.ServerSettings listener)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void RemoveServerSettingsListener(LicenseManager.ServerSettings listener)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool IsKeyFormatValid(string key)
	{
		// Returns false for any key, whatever its format.
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SaveKey(string key)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool CheckOnlineStatus()
	{
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetOnlineStatus(bool value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetActivationKey()
	{
		// Returns null, not the activationKey value the static constructor loads from StringTable.
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetActivationKey(string value)
	{
	}

	/// <summary>
	/// The getter returns null and the setter discards its value, so hardwareId is not exposed
	/// through this property.
	/// </summary>
	public static string License_HardwareID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
		}
	}

	/// <summary>
	/// Like each Get/Set pair below, this pair does not round-trip: the setter discards its
	/// argument and the getter returns a fixed value, here false.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool GetTrialExpired()
	{
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetTrialExpired(bool value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool GetOnlineFlag()
	{
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetOnlineFlag(bool value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool GetRegistered()
	{
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetRegistered(bool value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool GetChecked()
	{
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetChecked(bool value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool GetActivated()
	{
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetActivated(bool value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static int GetFailureCount()
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetFailureCount(int value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static int GetRetryCount()
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetRetryCount(int value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static int GetLicenseType()
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetLicenseType(int value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static int GetSeatCount()
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetSeatCount(int value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static int GetMaxUsers()
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetMaxUsers(int value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static LicenseTypes.LicenseKind GetLicenseKind()
	{
		// default(LicenseKind) is the enum's zero value, which is not necessarily the Trial_Days
		// the field starts with.
		return default(LicenseTypes.LicenseKind);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetLicenseKind(LicenseTypes.LicenseKind value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static byte[] GetLicenseData()
	{
		// Returns null rather than the empty array licenseData starts as, so a caller reading
		// Length would get a NullReferenceException.
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetLicenseData(byte[] value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static DateTime GetLastCheckTime()
	{
		// default(DateTime) is DateTime.MinValue, not the lastCheckTime set by the static
		// constructor.
		return default(DateTime);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetLastCheckTime(DateTime value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static SortedList GetValidationCache()
	{
		// Returns null, not the empty SortedList the field holds.
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetValidationCache(SortedList value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string BuildLicenseReport(bool includeKey, bool includeType, bool includeUsers, bool includeState)
	{
		// Returns null for every combination of the four flags.
		return null;
	}

	/// <summary>
	/// Private, so no code outside this class can create an instance.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private LicenseManager()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static LicenseManager()
	{
		// Initialize runs before the GetString lookups that fill the two key strings below.
		StringTable.Initialize();
		LicenseManager.onlineStatus = false;
		LicenseManager.trialExpired = false;
		LicenseManager.onlineFlag = false;
		LicenseManager.registered = false;
		LicenseManager.licenseChecked = false;
		LicenseManager.activated = false;
		LicenseManager.failureCount = 0;
		LicenseManager.retryCount = 0;
		// activationKey and hardwareId both start from the same StringTable entry.
		LicenseManager.activationKey = StringTable.GetString(165538);
		LicenseManager.hardwareId = StringTable.GetString(165538);
		// Starting values: type 1, no seats, one user, and the Trial_Days kind.
		LicenseManager.licenseType = 1;
		LicenseManager.seatCount = 0;
		LicenseManager.maxUsers = 1;
		LicenseManager.licenseKind = LicenseTypes.LicenseKind.Trial_Days;
		// The static constructor runs once, on the first use of the type, so this records the
		// local time of that first use.
		LicenseManager.lastCheckTime = DateTime.Now;
		// The cache and license data start empty rather than null, so the fields themselves can be
		// read without a null test.
		LicenseManager.validationCache = new SortedList();
		LicenseManager.licenseData = new byte[0];
	}
}
