/*
 * Shared store of bitmaps by key, created on first Instance access. AddBitmap stores a bitmap
 * loaded from a file or passed in, GetBitmap returns the stored object, and IconImageList exposes
 * or replaces the whole table.
 */
using System.Drawing;
using System.Collections;
using System.IO;

namespace Framework.Core.Services.ImageService
{
	public class PictureService : Framework.Core.Services.ImageService.ImageService
	{
		private Hashtable bitmapList = new Hashtable();

		private static PictureService serviceInstance = null;

		private PictureService() 
		{
		}

		public static PictureService Instance 
		{
			get
			{
				if (serviceInstance == null)
					serviceInstance = new PictureService();
				return serviceInstance;
			}
		}

		public Hashtable IconImageList
		{
			get
			{
				return bitmapList;
			}
			set
			{
				// Replaces the table outright; bitmaps in the old table are no longer reachable
				// through this service.
				bitmapList = value;
			}
		}

		/// <summary>
		/// Bitmaps are added by their users, so there is nothing to load.
		/// </summary>
		public override void InitializeService()
		{
		}

		/// <summary>
		/// Drops every added bitmap.
		/// </summary>
		public override void UnloadService()
		{
			bitmapList.Clear();
		}

		public Bitmap GetBitmap(string key)
		{
			// Returns null for a key that was never added.
			return (Bitmap)bitmapList[key];
		}

		public void AddBitmap(string key, string filePath)
		{
			try
			{
				Bitmap bitmap = (Bitmap)Bitmap.FromFile(filePath);
				AddBitmap(key, bitmap);
			}
			catch(IOException)
			{
				// Only I/O errors, such as a missing file, are turned into
				// ImageFileNotFoundException; a file that isn't a valid image raises
				// OutOfMemoryException from FromFile, which passes through.
				throw new ImageFileNotFoundException(filePath);
			}
		}

		public void AddBitmap(string key, Bitmap bitmap)
		{
			// A null bitmap is ignored; a key that is already present makes Hashtable.Add throw
			// ArgumentException.
			if (bitmap != null)
				bitmapList.Add(key, bitmap);
		}


	}
}
