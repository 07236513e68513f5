// Stands in for the Simple Disk Utils asset: the free space of the drive that holds
// Application.persistentDataPath.
using System;
using System.IO;
using UnityEngine;

namespace SimpleDiskUtils
{
	public static class DiskUtils
	{
		/// <summary>
		/// Free space in MB (1024 * 1024 bytes) available to the user; the one drive stands for
		/// both internal and external storage.
		/// </summary>
		public static int CheckAvailableSpace(bool isExternalStorage = true)
		{
			string path = Path.GetFullPath(Application.persistentDataPath ?? AppContext.BaseDirectory);
			long bytes = new DriveInfo(path).AvailableFreeSpace;
			return (int)Math.Min(int.MaxValue, bytes / (1024 * 1024));
		}
	}
}
