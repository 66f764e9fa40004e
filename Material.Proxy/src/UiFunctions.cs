/*
 * Static helpers for a desktop UI: screen size from GlobalInfo, type codes and path pieces fetched
 * from StringTable, Base64 and UDP messaging, a small persisted category selection, Hashtable
 * persistence, and image loading, scaling and saving. The path splitters (GetFilePath,
 * GetFileName, GetEndFile, GetFileNameEx) feed GetNewNamePath and the image savers, GetImage
 * relies on SetFileName and CheckPixelFormatIndexed, and ZoomBitmapEX picks a factor and hands it
 * to ZoomBitmap. The only shared state is the lazily filled pixel-format cache; every other method
 * works on its arguments, GlobalInfo, Resources and the file system.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Material.Data;
using Material.Proxy.Properties;
using Support;

namespace Material.Proxy
{
	/// <summary>
	/// Holds no instance state; every member is static, so callers use it without creating it.
	/// </summary>
	public class UiFunctions
	{
		public static SizeF GetStringSize(Graphics g, string msg, Font font)
		{
			return g.MeasureString(msg, font);
		}

		public static int GetResolutionWidth()
		{
			// Resolution is expected as two parts joined by '*', e.g. "1920*1080" gives width
			// 1920; any other part count falls back to 960 (and 540 in GetResolutionHeight), while
			// a non-numeric part makes Convert.ToInt32 throw.
			string[] parts = GlobalInfo.Resolution.Split(new char[]
			{
				'*'
			});
			int result;
			if (parts.Length == 2)
			{
				result = Convert.ToInt32(parts[0]);
			}
			else
			{
				result = 960;
			}
			return result;
		}

		public static int GetResolutionHeight()
		{
			string[] parts = GlobalInfo.Resolution.Split(new char[]
			{
				'*'
			});
			int result;
			if (parts.Length == 2)
			{
				result = Convert.ToInt32(parts[1]);
			}
			else
			{
				result = 540;
			}
			return result;
		}

		public static bool CheckMusicType(string type)
		{
			// True only for the three music type codes that GetSaveFloder also maps to music
			// folders.
			return type == StringTable.Get(3142) || type == StringTable.Get(3152) || type == StringTable.Get(3160);
		}

		// The three picture type codes are the hidden ones GetSaveFloder tests besides the music
		// codes.
		// Which is basic, model and background is assumed from that order (no string is decoded).
		public static string GetBasicCateName()
		{
			return StringTable.Get(3312);
		}

		public static string GetModelCateName()
		{
			return StringTable.Get(3324);
		}

		public static string GetBackgroundCateName()
		{
			return StringTable.Get(3348);
		}

		public static string GetBase64ToString(string base64)
		{
			// FromBase64String throws FormatException on text that is not valid Base64; bytes are
			// read back as UTF-8, the inverse of SetStringToBase64.
			byte[] bytes = Convert.FromBase64String(base64);
			string result = Encoding.UTF8.GetString(bytes);
			bytes = null;
			return result;
		}

		public static string SetStringToBase64(string content)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(content);
			string result = Convert.ToBase64String(bytes);
			bytes = null;
			return result;
		}

		public static string GetMusicTimeStr(int timeSeconds)
		{
			string result = StringTable.Get(3174);
			// Only the Minutes and Seconds components are formatted, so hours are dropped: 3725
			// seconds gives minutes 2 and seconds 5.
			TimeSpan timeSpan = new TimeSpan(0, 0, timeSeconds);
			// Each part is formatted with the same template from entry 3188 and joined by entry
			// 3204; the outer Format call has no arguments.
			result = string.Format(string.Format(StringTable.Get(3188), timeSpan.Minutes) + StringTable.Get(3204) + string.Format(StringTable.Get(3188), timeSpan.Seconds), new object[0]);
			return result;
		}

		public static void SendMessage(string msg, InteractType type)
		{
			// Datagram layout is a 4-byte type, a 4-byte UTF-8 byte count, then the UTF-8 text;
			// BitConverter uses the machine's byte order, so the receiver must read the same
			// order.
			byte[] typeBytes = BitConverter.GetBytes((int)type);
			byte[] msgBytes = Encoding.UTF8.GetBytes(msg);
			byte[] lengthBytes = BitConverter.GetBytes(msgBytes.Length);
			List<byte> list = new List<byte>();
			list.AddRange(typeBytes);
			list.AddRange(lengthBytes);
			list.AddRange(msgBytes);
			byte[] datagram = list.ToArray();
			// The destination comes from Resources, so both LocalIP and LocalPort must parse or
			// the method throws before any socket is created.
			int port = Convert.ToInt32(Resources.LocalPort);
			IPAddress address = IPAddress.Parse(Resources.LocalIP);
			IPEndPoint remoteEP = new IPEndPoint(address, port);
			UdpClient udpClient = new UdpClient();
			try
			{
				// Fire-and-forget: no reply is read and any send failure is swallowed, so the
				// caller cannot tell whether the message left.
				udpClient.Send(datagram, datagram.Length, remoteEP);
			}
			catch (Exception)
			{
			}
			finally
			{
				list.Clear();
				list = null;
				lengthBytes = null;
				msgBytes = null;
				typeBytes = null;
				datagram = null;
				udpClient.Close();
				udpClient = null;
				address = null;
				remoteEP = null;
			}
		}

		/// <summary>
		/// The file lives in a folder under the user's temp path and is overwritten on each call;
		/// LoadCategorySelectStatus reads the same path back.
		/// </summary>
		public static void SaveCategorySelectStatus(int firstCategoryID, int secondCategoryID, int thirdCategoryID)
		{
			string tempPath = Path.GetTempPath();
			string folderName = StringTable.Get(3210);
			string fileName = StringTable.Get(3226);
			string folder = tempPath + folderName;
			string path = folder + fileName;
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			// LoadCategorySelectStatus splits on commas and parses each part as an int, so the
			// template from entry 3266 must yield comma-separated integers for the round trip to
			// work.
			string statusText = string.Format(StringTable.Get(3266), firstCategoryID, secondCategoryID, thirdCategoryID);
			string base64 = UiFunctions.SetStringToBase64(statusText);
			// The file holds the Base64 text as UTF-8 bytes, not the plain status text.
			byte[] bytes = Encoding.UTF8.GetBytes(base64);
			Stream stream = File.Open(path, FileMode.Create, FileAccess.Write);
			stream.Write(bytes, 0, bytes.Length);
			stream.Close();
			stream.Dispose();
			stream = null;
			bytes = null;
			base64 = null;
			statusText = null;
			path = null;
			folder = null;
			fileName = null;
			folderName = null;
			tempPath = null;
		}

		public static int[] LoadCategorySelectStatus()
		{
			string tempPath = Path.GetTempPath();
			string folderName = StringTable.Get(3210);
			string fileName = StringTable.Get(3226);
			string folder = tempPath + folderName;
			string path = folder + fileName;
			int[] result;
			// Null tells the caller no selection was ever saved; a present but malformed file
			// makes int.Parse throw instead.
			if (!File.Exists(path))
			{
				result = null;
			}
			else
			{
				Stream stream = File.Open(path, FileMode.Open, FileAccess.Read);
				byte[] bytes = new byte[stream.Length];
				stream.Read(bytes, 0, bytes.Length);
				stream.Close();
				stream.Dispose();
				string base64 = Encoding.UTF8.GetString(bytes);
				string statusText = GetBase64ToString(base64);
				string[] parts = statusText.Split(new char[]
				{
					','
				});
				// The array length follows the number of comma-separated parts, not a fixed three.
				int[] ids = new int[parts.Length];
				for (int i = 0; i < parts.Length; i++)
				{
					ids[i] = int.Parse(parts[i]);
				}
				stream = null;
				parts = null;
				statusText = null;
				base64 = null;
				bytes = null;
				path = null;
				folder = null;
				fileName = null;
				folderName = null;
				tempPath = null;
				result = ids;
			}
			return result;
		}

		public static void CreateDirectory(string path)
		{
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}

		public static string GetNewNamePath(string oldPath)
		{
			// An unused path is returned unchanged; only an existing file triggers the numbered
			// search.
			string result = oldPath;
			if (File.Exists(oldPath))
			{
				int number = 1;
				// Rebuilds folder plus the entry 178 marker plus the bare name, so only the
				// extension from GetEndFile needs to be re-added after the number.
				string basePath = UiFunctions.GetFilePath(oldPath) + StringTable.Get(178) + UiFunctions.GetFileNameEx(oldPath);
				string endFile = UiFunctions.GetEndFile(oldPath);
				string newPath;
				// Tries number 1, 2, 3 and so on until the built path does not exist, so the first
				// free number wins.
				for (;;)
				{
					newPath = basePath + StringTable.Get(3292) + number.ToString() + StringTable.Get(3298) + endFile;
					if (!File.Exists(newPath))
					{
						break;
					}
					number++;
				}
				basePath = null;
				endFile = null;
				result = newPath;
			}
			return result;
		}

		public static string GetEndFile(string file)
		{
			// When entry 3298 does not occur, LastIndexOf gives -1 and +1 makes the start 0, so
			// the whole string is returned.
			return file.Substring(file.LastIndexOf(StringTable.Get(3298)) + 1);
		}

		public static string GetFilePath(string file)
		{
			string result;
			// Without the entry 178 marker there is no folder part, so an empty string is returned
			// rather than the input.
			if (file.LastIndexOf(StringTable.Get(178)) < 0)
			{
				result = string.Empty;
			}
			else
			{
				result = file.Substring(0, file.LastIndexOf(StringTable.Get(178)));
			}
			return result;
		}

		public static string GetFileName(string file)
		{
			string result;
			if (file == null || file == "")
			{
				result = string.Empty;
			}
			else
			{
				// As in GetEndFile, a missing marker gives start 0 and the whole input is returned
				// as the name.
				result = file.Substring(file.LastIndexOf(StringTable.Get(178)) + 1);
			}
			return result;
		}

		public static string GetFileNameEx(string file)
		{
			string result;
			try
			{
				// Cuts the name before the last occurrence of its extension and subtracts 1 to
				// drop the one-character separator; for a name N, separator, E it returns N, and
				// any out-of-range Substring call falls to the catch and yields an empty string.
				result = UiFunctions.GetFileName(file).Substring(0, UiFunctions.GetFileName(file).LastIndexOf(UiFunctions.GetEndFile(file)) - 1);
			}
			catch (Exception)
			{
				result = string.Empty;
			}
			return result;
		}

		public static void SaveHashtableToFile(string filePath, Hashtable gidsTable)
		{
			// FileMode.Create replaces any existing file at filePath.
			FileStream fileStream = new FileStream(filePath, FileMode.Create);
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Serialize(fileStream, gidsTable);
			binaryFormatter = null;
			fileStream.Dispose();
			fileStream.Close();
			fileStream = null;
		}

		public static Hashtable GetHashtableFromFile(string filePath)
		{
			FileStream fileStream = new FileStream(filePath, FileMode.Open);
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			// The binder limits which types the stream may name; anything else aborts
			// deserialization with a SerializationException.
			binaryFormatter.Binder = new HashtableBinder();
			// The as cast yields null when the stored root object is not a Hashtable.
			Hashtable result = binaryFormatter.Deserialize(fileStream) as Hashtable;
			binaryFormatter = null;
			fileStream.Dispose();
			fileStream.Close();
			fileStream = null;
			return result;
		}

		/// <summary>
		/// Width is counted in bytes per character under Encoding.Default, so a character taking
		/// two bytes in that code page counts as 2.
		/// </summary>
		public static string GetStringByLength(string msg, int length, bool isDot = false)
		{
			int width = 0;
			string cut = string.Empty;
			string result;
			if (msg == null)
			{
				result = string.Empty;
			}
			else
			{
				int originalLength = msg.Length;
				while (msg.Length > 0)
				{
					// The check runs before each character is added, so one character past the
					// limit can still be taken: with length 3 and six one-byte characters, widths
					// run 1, 2, 3, 4 and four characters are kept.
					if (width > length)
					{
						break;
					}
					string firstChar = msg.Substring(0, 1);
					byte[] bytes = Encoding.Default.GetBytes(firstChar);
					if (bytes != null)
					{
						width += bytes.Length;
					}
					cut += firstChar;
					msg = msg.Remove(0, 1);
				}
				// The suffix from entry 3304 is added only when isDot is set and characters were
				// actually cut off.
				if (isDot && cut.Length < originalLength)
				{
					result = cut + StringTable.Get(3304);
				}
				else
				{
					result = cut;
				}
			}
			return result;
		}

		public static bool ByteToFile(string file, byte[] bytes)
		{
			bool result;
			try
			{
				// FileMode.Create overwrites; FileShare.Read lets other readers open the file
				// while it is written; any failure returns false.
				FileStream fileStream = new FileStream(file, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
				fileStream.Write(bytes, 0, bytes.Length);
				fileStream.Dispose();
				fileStream.Close();
				fileStream = null;
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public static string GetSaveFloder(string type)
		{
			// Maps each of six type codes to its own subfolder under ProjectRootDirectory and ends
			// it with the entry 178 marker.
			string folder = GlobalInfo.ProjectRootDirectory;
			if (type == StringTable.Get(3312))
			{
				folder += StringTable.Get(702);
			}
			else if (type == StringTable.Get(3324))
			{
				folder += StringTable.Get(626);
			}
			else if (type == StringTable.Get(3152))
			{
				folder += StringTable.Get(554);
			}
			else if (type == StringTable.Get(3142))
			{
				folder += StringTable.Get(530);
			}
			else if (type == StringTable.Get(3160))
			{
				folder += StringTable.Get(576);
			}
			else if (type == StringTable.Get(3348))
			{
				folder += StringTable.Get(766);
			}
			else
			{
				// An unknown type yields an empty string, and the check below keeps the marker
				// from being appended to it.
				folder = string.Empty;
			}
			if (folder != "")
			{
				folder += StringTable.Get(178);
			}
			return folder;
		}

		public static Image GetCacheImage(string md5)
		{
			Image result = null;
			// The cache file name is md5 itself, placed under the roaming application-data folder;
			// GetImage also tries extensions if that exact name is missing.
			string cachePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + StringTable.Get(3358) + md5;
			if (File.Exists(cachePath))
			{
				result = UiFunctions.GetImage(cachePath);
			}
			else
			{
				result = null;
			}
			return result;
		}

		public static Bitmap GetBytesToBitmap(byte[] bytes)
		{
			Bitmap result;
			if (bytes == null)
			{
				result = null;
			}
			else
			{
				Bitmap bitmap = null;
				MemoryStream memoryStream = new MemoryStream(bytes);
				try
				{
					// The stream image is copied into a new Bitmap so the MemoryStream can be
					// disposed; an image created from a stream needs that stream to stay open for
					// its lifetime.
					using (Image streamImage = Image.FromStream(memoryStream))
					{
						bitmap = new Bitmap(streamImage);
					}
				}
				catch (Exception)
				{
					// Bytes that do not decode as an image give null rather than an exception.
					bitmap = null;
				}
				finally
				{
					memoryStream.Dispose();
					memoryStream.Close();
					memoryStream = null;
				}
				result = bitmap;
			}
			return result;
		}

		public static Image GetImage(string path)
		{
			if (!File.Exists(path))
			{
				// A missing path is retried through SetFileName, which may append one of three
				// known extensions.
				path = UiFunctions.SetFileName(path);
				if (!File.Exists(UiFunctions.SetFileName(path)))
				{
					return null;
				}
			}
			Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			BinaryReader binaryReader = new BinaryReader(stream);
			Image image;
			try
			{
				// The first six bytes are read as ASCII and compared with two signatures from
				// StringTable; a match returns null, and the finally block still closes the
				// stream.
				byte[] header = binaryReader.ReadBytes(6);
				string signature = Encoding.ASCII.GetString(header);
				if (signature == StringTable.Get(3396) || signature == StringTable.Get(3412))
				{
					return null;
				}
				// Rewinds past the six header bytes so Image.FromStream sees the whole file.
				stream.Seek(0L, SeekOrigin.Begin);
				Image sourceImage = Image.FromStream(stream);
				// Graphics.FromImage cannot draw onto indexed pixel formats, so such images are
				// redrawn onto a new 32-bit ARGB bitmap that callers can draw on.
				if (UiFunctions.CheckPixelFormatIndexed(sourceImage.PixelFormat))
				{
					Bitmap bitmap = new Bitmap(sourceImage.Width, sourceImage.Height, PixelFormat.Format32bppArgb);
					Graphics graphics = Graphics.FromImage(bitmap);
					try
					{
						graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
						graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
						graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
						graphics.DrawImage(sourceImage, 0, 0, sourceImage.Width, sourceImage.Height);
					}
					finally
					{
						if (graphics != null)
						{
							graphics.Dispose();
						}
					}
					return bitmap;
				}
				// Copies into a new Bitmap so the file stream can be closed without invalidating
				// the returned image.
				image = new Bitmap(sourceImage);
				sourceImage.Dispose();
			}
			catch (Exception)
			{
				image = null;
			}
			finally
			{
				binaryReader.Dispose();
				binaryReader = null;
				if (stream != null)
				{
					stream.Dispose();
					stream.Close();
					stream = null;
				}
			}
			return image;
		}

		private static string SetFileName(string filename)
		{
			string result;
			if (filename == null)
			{
				result = string.Empty;
			}
			else
			{
				// A name whose last entry 3298 sits at index 3 is returned untouched; otherwise
				// the three candidate extensions are tried in order and the first existing file
				// wins.
				if (filename.LastIndexOf(StringTable.Get(3298)) == 3)
				{
					result = filename;
				}
				else
				{
					string[] extensions = new string[]
					{
						StringTable.Get(3428),
						StringTable.Get(3440),
						StringTable.Get(3452)
					};
					string[] candidates = extensions;
					for (int i = 0; i < candidates.Length; i++)
					{
						string extension = candidates[i];
						if (File.Exists(filename + extension))
						{
							extensions = null;
							return filename + extension;
						}
					}
					extensions = null;
					// No candidate exists, so the original name goes back and GetImage returns
					// null.
					result = filename;
				}
			}
			return result;
		}

		private static bool CheckPixelFormatIndexed(PixelFormat imgPixelFormat)
		{
			// The list is built once on first use and then reused through the static field.
			if (UiFunctions._indexedPixelFormats == null || UiFunctions._indexedPixelFormats.Length == 0)
			{
				// Besides the three true indexed formats, Undefined, DontCare and
				// Format16bppArgb1555 are also sent through the redraw in GetImage.
				UiFunctions._indexedPixelFormats = new PixelFormat[]
				{
					PixelFormat.Undefined,
					PixelFormat.DontCare,
					PixelFormat.Format16bppArgb1555,
					PixelFormat.Format1bppIndexed,
					PixelFormat.Format4bppIndexed,
					PixelFormat.Format8bppIndexed
				};
			}
			PixelFormat[] indexedPixelFormats = UiFunctions._indexedPixelFormats;
			for (int i = 0; i < indexedPixelFormats.Length; i++)
			{
				PixelFormat pixelFormat = indexedPixelFormats[i];
				if (pixelFormat.Equals(imgPixelFormat))
				{
					return true;
				}
			}
			return false;
		}

		public static bool SaveImageJpg(Image image, string path)
		{
			bool result;
			try
			{
				UiFunctions.CreateDirectory(UiFunctions.GetFilePath(path));
				image.Save(path, ImageFormat.Jpeg);
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public static bool SaveImagePng(Image image, string path)
		{
			bool result;
			try
			{
				UiFunctions.CreateDirectory(UiFunctions.GetFilePath(path));
				image.Save(path, ImageFormat.Png);
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public static Bitmap ZoomBitmapEX(Image img, int width, int height)
		{
			Bitmap result;
			if (img == null)
			{
				result = null;
			}
			else
			{
				// Only when both sides are strictly smaller is the same instance returned; the
				// cast assumes a Bitmap, and if one side already equals the limit it is still
				// resized.
				if (img.Width < width && img.Height < height)
				{
					result = (Bitmap)img;
				}
				else
				{
					// Example: 800x600 into 400x400 gives widthScale 0.5 and heightScale about 0.667.
					// 800*0.5=400 and 600*0.5=300 both fit, so the result is 400x300.
					float widthScale = (float)width / img.Width;
					float heightScale = (float)height / img.Height;
					if ((int)(img.Width * widthScale) <= width && (int)(img.Height * widthScale) <= height)
					{
						result = UiFunctions.ZoomBitmap(img, widthScale);
					}
					else
					{
						// Height limits the fit here: 600x800 into 400x400 gives widthScale about
						// 0.667, 800 times that is 533 over 400, so heightScale 0.5 makes 300x400.
						result = UiFunctions.ZoomBitmap(img, heightScale);
					}
				}
			}
			return result;
		}

		private static Bitmap ZoomBitmap(Image img, float f)
		{
			Bitmap result;
			try
			{
				// A factor below 0.001 gives null instead of a bitmap with zero or near-zero size.
				if (img == null || f < 0.001f)
				{
					result = null;
				}
				else
				{
					// Images one pixel wide or high are returned as they are, without scaling.
					if (img.Width <= 1 || img.Height <= 1)
					{
						result = (Bitmap)img;
					}
					else
					{
						// Sizes are truncated by the int cast, so 333.9 becomes 333.
						int width = (int)(img.Width * f);
						int height = (int)(img.Height * f);
						Bitmap bitmap = new Bitmap(width, height);
						Graphics graphics = Graphics.FromImage(bitmap);
						graphics.DrawImage(img, 0, 0, width, height);
						graphics.Dispose();
						graphics = null;
						result = bitmap;
					}
				}
			}
			catch (Exception)
			{
				// Any drawing failure falls back to the unscaled input.
				result = (Bitmap)img;
			}
			return result;
		}

		/// <summary>
		/// Lazily filled by CheckPixelFormatIndexed and shared by every caller.
		/// </summary>
		private static PixelFormat[] _indexedPixelFormats;

		private sealed class HashtableBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Resolves the type from the assembly-qualified name without throwing; an unknown
				// or disallowed type is rejected with the type name as the message.
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				if (type == null || !IsAllowed(type))
				{
					throw new SerializationException(typeName);
				}
				return type;
			}

			private static bool IsAllowed(Type type)
			{
				if (type.IsArray)
				{
					// Arrays are judged by their element type, recursively, so arrays of allowed
					// types are accepted at any depth.
					return IsAllowed(type.GetElementType());
				}
				// Accepts Hashtable, object, string, every primitive, decimal, DateTime and Guid;
				// any other type named in the stream is refused.
				return type == typeof(Hashtable) || type == typeof(object) || type == typeof(string) || type.IsPrimitive || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
			}
		}
	}
}
