// ------------------------------------------------------------------------
//     This is the interop assembly with the NetFwTypeLib
// ------------------------------------------------------------------------


using System.Runtime.InteropServices;
using System.Collections;

namespace NetFwTypeLib{


/// <summary>
/// Rule outcome as stored in the Action property of INetFwRule, where 0 blocks matching traffic and
/// 1 allows it.
/// </summary>
public enum NET_FW_ACTION_
{
	NET_FW_ACTION_BLOCK = 0,

	NET_FW_ACTION_ALLOW = 1,

	/// <summary>
	/// Equals the count of the real actions declared above it, so it serves as an upper bound when
	/// checking a value rather than as an action to assign.
	/// </summary>
	NET_FW_ACTION_MAX = 2,
}

/// <summary>
/// Values are the IP protocol numbers carried in packet headers (6 for TCP, 17 for UDP), so they
/// can be passed to the firewall without translation.
/// </summary>
public enum NET_FW_IP_PROTOCOL_
{
	NET_FW_IP_PROTOCOL_TCP = 6,

	NET_FW_IP_PROTOCOL_UDP = 17,

	/// <summary>
	/// 256 lies outside the 0 to 255 range of a one-byte protocol field, so this wildcard can never
	/// be mistaken for a real protocol number.
	/// </summary>
	NET_FW_IP_PROTOCOL_ANY = 256,
}

/// <summary>
/// ComImport with a Guid binds this declaration to the existing COM interface with that IID rather
/// than defining a new one. With no InterfaceTypeAttribute it defaults to a dual interface, so
/// calls use vtable slots in declaration order, and reordering or inserting members changes which
/// COM method runs.
/// </summary>
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("B5E64FFA-C2C5-444E-A301-FB5E00018050")]
public interface INetFwAuthorizedApplication
{	
	/// <summary>
	/// BStr marshaling converts the managed string to and from a COM BSTR on each get and set, and
	/// the setter's In marks the value as flowing only into COM.
	/// </summary>
	string Name {[System.Runtime.InteropServices.DispIdAttribute(1)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get;[System.Runtime.InteropServices.DispIdAttribute(1)][param:System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
	
	string ProcessImageFileName {[System.Runtime.InteropServices.DispIdAttribute(2)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get;[System.Runtime.InteropServices.DispIdAttribute(2)][param:System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
	
	NET_FW_SCOPE_ Scope {[System.Runtime.InteropServices.DispIdAttribute(4)] get;[System.Runtime.InteropServices.DispIdAttribute(4)][param:System.Runtime.InteropServices.In] set; }
	
	bool Enabled {[System.Runtime.InteropServices.DispIdAttribute(6)] get;[System.Runtime.InteropServices.DispIdAttribute(6)][param:System.Runtime.InteropServices.In] set; }
}

/// <summary>
/// Holds the INetFwAuthorizedApplication entries reached through
/// INetFwProfile.AuthorizedApplications, and it is enumerable so callers can walk the entries with
/// foreach.
/// </summary>
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("644EFD52-CCF9-486C-97A2-39F352570B30")]
public interface INetFwAuthorizedApplications : System.Collections.IEnumerable
{	
	/// <summary>
	/// Takes an already populated INetFwAuthorizedApplication, passed as a COM interface pointer.
	/// </summary>
	[System.Runtime.InteropServices.DispIdAttribute(2)]
	void Add([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetFwAuthorizedApplication app);
	
	/// <summary>
	/// DispId -4 is the standard COM id for a collection's enumerator. The custom marshaler wraps
	/// the returned IEnumVARIANT as a .NET IEnumerator. The new modifier hides
	/// IEnumerable.GetEnumerator so that foreach goes through this attributed declaration.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[System.Runtime.InteropServices.DispIdAttribute(-4)]
	new System.Collections.IEnumerator GetEnumerator();
}

/// <summary>
/// Entry point of the older object chain, which runs from LocalPolicy to INetFwPolicy, then to an
/// INetFwProfile, then to its open ports and authorized applications.
/// </summary>
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2")]
public interface INetFwMgr
{	
	/// <summary>
	/// Each get returns a fresh COM interface pointer from the firewall service rather than a
	/// managed copy of the policy.
	/// </summary>
	INetFwPolicy LocalPolicy {[System.Runtime.InteropServices.DispIdAttribute(1)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
	
	NET_FW_PROFILE_TYPE_ CurrentProfileType {[System.Runtime.InteropServices.DispIdAttribute(2)] get; }
}

/// <summary>
/// InterfaceIsIDispatch routes every call through IDispatch.Invoke using the DispIds, so for this
/// interface the ids must match COM while member order does not matter.
/// </summary>
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("E0483BA0-47FF-4D9C-A6D6-7741D0B195F7")]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
public interface INetFwOpenPort
{	
	string Name {[System.Runtime.InteropServices.DispIdAttribute(1)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get;[System.Runtime.InteropServices.DispIdAttribute(1)][param:System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
	
	/// <summary>
	/// Together with Port this pair identifies the entry, which is also the key taken by
	/// INetFwOpenPorts.Remove.
	/// </summary>
	NET_FW_IP_PROTOCOL_ Protocol {[System.Runtime.InteropServices.DispIdAttribute(3)] get;[System.Runtime.InteropServices.DispIdAttribute(3)][param:System.Runtime.InteropServices.In] set; }
	
	/// <summary>
	/// Port number held as a plain int. The declaration itself does not enforce the 0 to 65535
	/// range.
	/// </summary>
	int Port {[System.Runtime.InteropServices.DispIdAttribute(4)] get;[System.Runtime.InteropServices.DispIdAttribute(4)][param:System.Runtime.InteropServices.In] set; }
	
	NET_FW_SCOPE_ Scope {[System.Runtime.InteropServices.DispIdAttribute(5)] get;[System.Runtime.InteropServices.DispIdAttribute(5)][param:System.Runtime.InteropServices.In] set; }
	
	bool Enabled {[System.Runtime.InteropServices.DispIdAttribute(7)] get;[System.Runtime.InteropServices.DispIdAttribute(7)][param:System.Runtime.InteropServices.In] set; }
}

/// <summary>
/// Collection returned by INetFwProfile.GloballyOpenPorts. Add and Remove act directly on the
/// profile's port list.
/// </summary>
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("C0E9D7FA-E07E-430A-B19A-090CE82D92E2")]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
public interface INetFwOpenPorts : System.Collections.IEnumerable
{	
	[System.Runtime.InteropServices.DispIdAttribute(2)]
	void Add([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetFwOpenPort Port);
	
	/// <summary>
	/// Removes by the port number and protocol pair, not by Name, so two entries that differ only
	/// in protocol are removed separately.
	/// </summary>
	[System.Runtime.InteropServices.DispIdAttribute(3)]
	void Remove([System.Runtime.InteropServices.InAttribute()] int portNumber, [System.Runtime.InteropServices.InAttribute()] NET_FW_IP_PROTOCOL_ ipProtocol);
	
	/// <summary>
	/// Same enumerator bridge as in INetFwAuthorizedApplications, which turns the COM IEnumVARIANT
	/// into a managed IEnumerator for foreach.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[System.Runtime.InteropServices.DispIdAttribute(-4)]
	new System.Collections.IEnumerator GetEnumerator();
}

/// <summary>
/// Gives either the profile currently in force or the profile for a given profile type, which lets
/// code read or change a profile that is not active.
/// </summary>
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("D46D2478-9AC9-4008-9DC7-5563CE5536CC")]
public interface INetFwPolicy
{	
	INetFwProfile CurrentProfile {[System.Runtime.InteropServices.DispIdAttribute(1)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
	
	/// <summary>
	/// The profileType argument is marshaled by value, and the returned profile comes back as a COM
	/// interface pointer.
	/// </summary>
	[System.Runtime.InteropServices.DispIdAttribute(2)]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	INetFwProfile GetProfileByType([System.Runtime.InteropServices.InAttribute()] NET_FW_PROFILE_TYPE_ profileType);
}

/// <summary>
/// Newer policy interface, called through IDispatch, that exposes rule objects instead of the
/// per-profile port and application lists.
/// </summary>
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("98325047-C671-4174-8D81-DEFCD3F03186")]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
public interface INetFwPolicy2
{
  /// <summary>
  /// IndexerName exposes this C# indexer to COM as the parameterized property FirewallEnabled. For
  /// example, policy[profileType] = true calls DispId 2 with profileType as its argument.
  /// </summary>
  [System.Runtime.CompilerServices.IndexerName("FirewallEnabled")]
  bool this[[System.Runtime.InteropServices.InAttribute()] NET_FW_PROFILE_TYPE2_ profileType] 
	{ 
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		get;
		[System.Runtime.InteropServices.DispIdAttribute(2)][param:System.Runtime.InteropServices.InAttribute()]
		set;
	} 

	/// <summary>
	/// Read-only handle to the rule collection. Rules are added to or removed from this collection
	/// rather than replacing the collection itself.
	/// </summary>
	INetFwRules Rules {[System.Runtime.InteropServices.DispIdAttribute(7)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
}

/// <summary>
/// Per-profile settings object that returns the port and application collections used by the older
/// API.
/// </summary>
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("174A0DDA-E9F9-449D-993B-21AB667CA456")]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
public interface INetFwProfile
{	
	bool FirewallEnabled {[System.Runtime.InteropServices.DispIdAttribute(2)] get;[System.Runtime.InteropServices.DispIdAttribute(2)][param:System.Runtime.InteropServices.In] set; }
	
	/// <summary>
	/// Ports opened for every application under this profile, as opposed to entries added through
	/// AuthorizedApplications.
	/// </summary>
	INetFwOpenPorts GloballyOpenPorts {[System.Runtime.InteropServices.DispIdAttribute(8)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
	
	INetFwAuthorizedApplications AuthorizedApplications {[System.Runtime.InteropServices.DispIdAttribute(10)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
}

/// <summary>
/// Single rule object. Its properties are set first, and the rule takes effect only once it is
/// passed to INetFwRules.Add.
/// </summary>
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("AF230D27-BABA-4E42-ACED-F524F22CFCE2")]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
public interface INetFwRule
{	
	string Name {[System.Runtime.InteropServices.DispIdAttribute(1)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get;[System.Runtime.InteropServices.DispIdAttribute(1)][param:System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
	
	string Description {[System.Runtime.InteropServices.DispIdAttribute(2)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get;[System.Runtime.InteropServices.DispIdAttribute(2)][param:System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
	
	string ApplicationName {[System.Runtime.InteropServices.DispIdAttribute(3)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get;[System.Runtime.InteropServices.DispIdAttribute(3)][param:System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
	
	string InterfaceTypes {[System.Runtime.InteropServices.DispIdAttribute(13)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get;[System.Runtime.InteropServices.DispIdAttribute(13)][param:System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
	
	bool Enabled {[System.Runtime.InteropServices.DispIdAttribute(14)] get;[System.Runtime.InteropServices.DispIdAttribute(14)][param:System.Runtime.InteropServices.In] set; }
	
	/// <summary>
	/// Held as a raw int rather than a profile enum, so callers pass the numeric profile value
	/// directly.
	/// </summary>
	int Profiles {[System.Runtime.InteropServices.DispIdAttribute(16)] get;[System.Runtime.InteropServices.DispIdAttribute(16)][param:System.Runtime.InteropServices.In] set; }
	
	/// <summary>
	/// Uses NET_FW_ACTION_, so 0 blocks and 1 allows. NET_FW_ACTION_MAX is a bound, not an action
	/// to store here.
	/// </summary>
	NET_FW_ACTION_ Action {[System.Runtime.InteropServices.DispIdAttribute(18)] get;[System.Runtime.InteropServices.DispIdAttribute(18)][param:System.Runtime.InteropServices.In] set; }
}

/// <summary>
/// Rule collection returned by INetFwPolicy2.Rules. Unlike the other collections, it declares no
/// GetEnumerator with a custom marshaler.
/// </summary>
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("9C4C6277-5027-441E-AFAE-CA1F542DA009")]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
public interface INetFwRules : System.Collections.IEnumerable
{
	[System.Runtime.InteropServices.DispIdAttribute(2)]
	void Add([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetFwRule rule);
	
	/// <summary>
	/// Matches the rule by its Name string, not by an object reference, so a rule can be removed
	/// without holding the INetFwRule that created it.
	/// </summary>
	[System.Runtime.InteropServices.DispIdAttribute(3)]
	void Remove([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
}
}
