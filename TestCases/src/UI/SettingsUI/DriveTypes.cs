/*
 * Bit-flag drive kinds for settings tests; values combine with |, so RemovableDisk | LocalDisk
 * gives 0x6.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

using NUnit.Framework;

using CStock;

namespace TestCases.UI.SettingsUI
{
	[Flags()]
	public enum DriveTypes
	{
            NoRootDirectory = 0x1,
            RemovableDisk = 0x2,
            LocalDisk = 0x4,
            NetworkDrive = 0x10,
            CompactDisc = 0x20,
            RAMDisk = 0x40
	}
}
