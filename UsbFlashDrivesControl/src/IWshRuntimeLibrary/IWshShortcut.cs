/*
 * Declares the WSH shortcut COM interface that is used to create shell shortcuts. A caller sets
 * Description, TargetPath and WorkingDirectory, then calls Save. The runtime supplies the member
 * bodies and routes each call through the COM object by its dispatch ID.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// TypeIdentifier marks this as an embedded interop type, matched to the COM type by its GUID.
    /// </summary>
    [ComImport, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), TypeIdentifier]
    [DefaultMember("FullName")]
    public interface IWshShortcut
    {
        [DispId(1001)]
        string Description
        {
            // Each accessor shares its property's DispId, and strings are marshalled as BSTRs.
            [DispId(1001), MethodImpl(MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1001), MethodImpl(MethodCodeType = MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(1005)]
        string TargetPath
        {
            [DispId(1005), MethodImpl(MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1005), MethodImpl(MethodCodeType = MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(1007)]
        string WorkingDirectory
        {
            [DispId(1007), MethodImpl(MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1007), MethodImpl(MethodCodeType = MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Save writes the shortcut with the properties set above.
        /// </summary>
        [DispId(2001)]
        void Save();
    }
}
