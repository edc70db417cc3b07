/*
 * Reads and writes the 128-byte ID3v1-style tag at the end of an MP3 file, recognised by its "TAG"
 * marker. infoFieldBuffers holds one fixed-size byte buffer per field in tag order, and GetInfo
 * and SetInfo share it. GetInfo fills the buffers from the file and decodes them into the public
 * fields. SetInfo first encodes the fields back into the buffers through SetInfoToList and then
 * writes them out. Text is converted with the encoding named by infoEncoding.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Framework.Controls.ExTreeView.MusicTreeView
{
	/// <summary>
	/// Summary description for MP3Info.
	/// </summary>
	public class MP3Info : AbstractMediaInfo
	{
		const long tagLength = 128L;
		
		public string Identify  = "";
		public string reserved  = "";
		public string reserved2 = "";
		public string reserved3 = "";
		public string infoEncoding = "gb2312";
			
		protected ArrayList infoList = new ArrayList();
		protected ArrayList infoFieldBuffers = new ArrayList();

		/// <summary>
		/// The buffer sizes 3+30+30+30+4+28+1+1+1 add up to the 128-byte tagLength, and their order
		/// is the field order that both methods read and write.
		/// </summary>
		public MP3Info(string filePath) : base(filePath)
		{
			this.filePath = filePath;
			infoFieldBuffers.Add(new byte[3]);	// Identify="TAG"
			infoFieldBuffers.Add(new byte[30]);
			infoFieldBuffers.Add(new byte[30]);
			infoFieldBuffers.Add(new byte[30]);
			infoFieldBuffers.Add(new byte[4]); 
			infoFieldBuffers.Add(new byte[28]); 
			infoFieldBuffers.Add(new byte[1]); 
			infoFieldBuffers.Add(new byte[1]); 
			infoFieldBuffers.Add(new byte[1]);  
		}

		public string FilePath
		{
			get { return filePath; }
		}

		/// <summary>
		/// Encodes each field into its buffer through CopyBytes in the constructor's order: a
		/// 4-byte title fills 4 bytes and leaves 26 zeros, and a longer one is cut at 30 bytes.
		/// </summary>
		private void SetInfoToList()
		{
			infoList.Clear();
			infoList.Add(Identify);
			infoList.Add(Title);
			infoList.Add(Artist);
			infoList.Add(Album);
			infoList.Add(Year);
			infoList.Add(Comment);
			infoList.Add(reserved);
			infoList.Add(reserved2);
			infoList.Add(reserved3);
		
			IEnumerator infoListEnum = infoFieldBuffers.GetEnumerator();
			if (infoListEnum.MoveNext()) 
				CopyBytes(Encoding.GetEncoding(infoEncoding).GetBytes(Identify), (byte[])(infoListEnum.Current));

			if (infoListEnum.MoveNext()) 
				CopyBytes(Encoding.GetEncoding(infoEncoding).GetBytes(Title), (byte[])(infoListEnum.Current));

			if (infoListEnum.MoveNext()) 
				CopyBytes(Encoding.GetEncoding(infoEncoding).GetBytes(Artist), (byte[])(infoListEnum.Current));

			if (infoListEnum.MoveNext()) 
				CopyBytes(Encoding.GetEncoding(infoEncoding).GetBytes(Album),	 (byte[])(infoListEnum.Current));

			if (infoListEnum.MoveNext()) 
				CopyBytes(Encoding.GetEncoding(infoEncoding).GetBytes(Year), (byte[])(infoListEnum.Current));

			if (infoListEnum.MoveNext()) 
				CopyBytes(Encoding.GetEncoding(infoEncoding).GetBytes(Comment), (byte[])(infoListEnum.Current));

			if (infoListEnum.MoveNext()) 
				CopyBytes(Encoding.GetEncoding(infoEncoding).GetBytes(reserved), (byte[])(infoListEnum.Current));

			if (infoListEnum.MoveNext()) 
				CopyBytes(Encoding.GetEncoding(infoEncoding).GetBytes(reserved2), (byte[])(infoListEnum.Current));

			if (infoListEnum.MoveNext()) 
				CopyBytes(Encoding.GetEncoding(infoEncoding).GetBytes(reserved3), (byte[])(infoListEnum.Current));
		}
		
		public override bool  GetInfo()
		{
			byte[] tagRawBytes = new byte[tagLength];
			StreamReader sr = null;
			BinaryReader br = null;
			long len = 0;

			try
			{
				// The reader serves only for its underlying stream, and the encoding plays no part
				// in the raw byte read; a file shorter than 128 bytes gives a negative position,
				// whose exception makes the method return false.
				sr = new StreamReader(filePath, Encoding.GetEncoding(infoEncoding));
				br = new BinaryReader(sr.BaseStream);
						
				len = sr.BaseStream.Length - tagLength;
				sr.BaseStream.Position = len;
				br.Read(tagRawBytes, 0 /* readStartIndex*/, 128 /*countToRead*/);
		
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex);
				return false;
			}
			finally
			{
				if (br != null)
					br.Close();
				if (sr != null)
					sr.Close();
			}

			int infoStreamIndex = 0;
			infoList.Clear();
			IEnumerator infoFieldBufferEnum = infoFieldBuffers.GetEnumerator();
			// Slices the raw tag into the buffers by a running offset, so field boundaries come
			// only from the buffer lengths; decoded strings keep any zero padding as NUL
			// characters.
			while ( infoFieldBufferEnum.MoveNext() )
			{
				byte[] infoFieldBufferBytes = (byte[])(infoFieldBufferEnum.Current);
				
				for(int j=0; j< infoFieldBufferBytes.Length; j++, infoStreamIndex++)
					infoFieldBufferBytes[j] = tagRawBytes[infoStreamIndex];

				infoList.Add( Encoding.GetEncoding(infoEncoding).GetString(infoFieldBufferBytes) );
			}

		    IEnumerator infoListEnum = infoList.GetEnumerator();
            if ( infoListEnum.MoveNext() ) 
			{
				// Without the marker the method returns false before any public field is changed.
				if (!((string)(infoListEnum.Current)).Equals("TAG"))
					return false;
				Identify = (string)(infoListEnum.Current);
			}

			if ( infoListEnum.MoveNext() ) 
				Title = (string)(infoListEnum.Current);
			
		    if ( infoListEnum.MoveNext() ) 
				Artist = (string)(infoListEnum.Current);
		
		    if ( infoListEnum.MoveNext() ) 
				Album = (string)(infoListEnum.Current);

			if ( infoListEnum.MoveNext() ) 
				Year = (string)(infoListEnum.Current);

			if ( infoListEnum.MoveNext() ) 
				Comment = (string)(infoListEnum.Current);

			if ( infoListEnum.MoveNext() ) 
				reserved = (string)(infoListEnum.Current);
		
			if ( infoListEnum.MoveNext() ) 
				reserved2 = (string)(infoListEnum.Current);
			
			if ( infoListEnum.MoveNext() ) 
				reserved3 = (string)(infoListEnum.Current);

			return true;
		}

		/// <summary>
		/// Overwrites the tag in the last 128 bytes of the file in place; a file without a tag gets
		/// one appended.
		/// </summary>
		public override bool  SetInfo()
		{
			SetInfoToList();
			long len=0;
			FileStream fs = null;
			BinaryWriter bw = null;
			
			try
			{
				// FileMode.Open needs the file to exist; failures are written to the console and
				// return false.
				fs = new FileStream(filePath, FileMode.Open);
				bw = new BinaryWriter(fs);
				
				// A file at least 128 bytes long whose tag position starts with "TAG" is
				// overwritten there; otherwise len becomes the file length and the tag is
				// appended, so a 5000-byte untagged file grows to 5128 bytes.
				len = fs.Length - tagLength;
				byte[] identify = new byte[3];
				if (len >= 0)
				{
					fs.Position = len;
					fs.Read(identify, 0, identify.Length);
				}
				if (Encoding.ASCII.GetString(identify) != "TAG")
					len = fs.Length;
				fs.Position = len;
				IEnumerator infoFieldBufferEnum = infoFieldBuffers.GetEnumerator();
				while (infoFieldBufferEnum.MoveNext())
					bw.Write((byte[])(infoFieldBufferEnum.Current));
			}
			catch(Exception ex)
			{
				Console.Write(ex);
				return false;
			}
			finally
			{	
				if (bw != null)
					bw.Close();
				if (fs != null)
					fs.Close();
			}
			
			return true;
		}
	}
}
