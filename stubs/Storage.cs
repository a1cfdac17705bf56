// Replacement for the Xbox 360 storage device (Microsoft.Xna.Framework.Storage) on the local disk. There is
// one device, the SavedGames folder in the user's local data folder ($XDG_DATA_HOME, or ~/.local/share); the
// selector picks it at once and makes the folder when it is missing. Removing the folder is pulling the
// memory unit out. A container is a folder in it, named after the container's display name.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.Storage
{
	public sealed class StorageDevice
	{
		string Folder;

		StorageDevice(string folder)
		{
			Folder = folder;
		}

		public bool IsConnected { get { return Directory.Exists(Folder); } }

		public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "SavedGames");
			Directory.CreateDirectory(folder);
			return Task.FromResult(new StorageDevice(folder));
		}

		public static StorageDevice EndShowSelector(IAsyncResult result)
		{
			return ((Task<StorageDevice>)result).Result;
		}

		public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
		{
			if (!IsConnected)
				throw new InvalidOperationException("The storage device is not connected.");
			return Task.FromResult(new StorageContainer(Directory.CreateDirectory(Path.Combine(Folder, displayName)).FullName));
		}

		public StorageContainer EndOpenContainer(IAsyncResult result)
		{
			return ((Task<StorageContainer>)result).Result;
		}
	}

	public sealed class StorageContainer : IDisposable
	{
		string Folder;

		internal StorageContainer(string folder)
		{
			Folder = folder;
		}

		public bool FileExists(string file)
		{
			return File.Exists(Path.Combine(Folder, file));
		}

		public void DeleteFile(string file)
		{
			File.Delete(Path.Combine(Folder, file));
		}

		public Stream CreateFile(string file)
		{
			return File.Create(Path.Combine(Folder, file));
		}

		public Stream OpenFile(string file, FileMode mode)
		{
			return File.Open(Path.Combine(Folder, file), mode);
		}

		public void Dispose()
		{
		}
	}
}
