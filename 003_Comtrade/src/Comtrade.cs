#region Using Directives

using System;
using System.IO;
using System.Text;
using Comtrade.Properties;
using Shared;

#endregion

namespace Comtrade
{
	/// <summary>
	/// Functions to read, create and save a COMTRADE file 
	/// </summary>
	/// <remarks>
	/// Recomendation for new implementations, use this function
	/// which will offer the latest version of the COMTRADE standard.
	/// </remarks>
	public class Comtrade : IDisposable
	{
		#region Fields

		private Encoding _encoding;

		#endregion

		#region Constructor

		/// <summary>
		/// Load a COMTRADE file, using the encoding detected from the file to read the data file.
		/// </summary>
		/// <param name="fileName">
		/// Name of the COMTRADE file to load.
		/// This can be a CFG or a DAT file.
		/// </param>
		/// <param name="isLoadDatFile">
		/// Load the data file. If there is only interest
		/// in the configuration file, this is useful to
		/// reduce the time to read.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Occur if the parameter cfgFileName is a null reference
		/// </exception>
		public Comtrade(String fileName, Boolean isLoadDatFile = true)
			: this(fileName, Path.GetExtension(fileName).Contains(FileConstants.CfgFileExtension)
					? Path.ChangeExtension(fileName, FileConstants.DatFileExtension)
					: fileName,
				Common.GetFileEncoding(fileName), isLoadDatFile)
		{
		}

		/// <summary>
		/// Load a COMTRADE file, using the given encoding to read the data file.
		/// </summary>
		/// <param name="fileName">
		/// Name of the COMTRADE file to load.
		/// This can be a CFG or a DAT file.
		/// </param>
		/// <param name="encoding">
		/// Encoding to read the COMTRADE file
		/// </param>
		/// <param name="isLoadDatFile">
		/// Load the data file. If there is only interest
		/// in the configuration file, this is useful to
		/// reduce the time to read.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Occur if the parameter cfgFileName is a null reference
		/// </exception>
		public Comtrade(String fileName, Encoding encoding, Boolean isLoadDatFile = true)			
			: this(fileName, Path.GetExtension(fileName).Contains(FileConstants.CfgFileExtension)
					? Path.ChangeExtension(fileName, FileConstants.DatFileExtension)
					: fileName,
				encoding, isLoadDatFile)
		{
		}

		/// <summary>
		/// Load a COMTRADE file, using the UTF8 encoding to read data file.
		/// </summary>
		/// <param name="cfgFileName">
		/// Name of the CFG file to load
		/// </param>
		/// <param name="datFileName">
		/// Name of the data file to associate the CFG File. This file can have any extension.
		/// </param>
		/// <param name="isLoadDatFile">
		/// Load the data file. If there is only interest
		/// in the configuration file, this is useful to
		/// reduce the time to read.
		/// </param>
		public Comtrade(String cfgFileName, String datFileName, Boolean isLoadDatFile = true)
			: this(cfgFileName, datFileName, Encoding.UTF8, isLoadDatFile)
		{
		}

		/// <summary>
		/// Load a COMTRADE file.
		/// </summary>
		/// <param name="cfgFileName">
		/// Name of the CFG file to read.
		/// </param>
		/// <param name="datFileName">
		/// Name of the associated DAT file
		/// </param>
		/// <param name="encoding">
		/// Encoding to use to read the DAT file
		/// </param>
		/// <param name="isLoadDatFile">
		/// Load the data file. If there is only interest
		/// in the configuration file, this is useful to
		/// reduce the time to read.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Occur if the parameter cfgFileName is a null reference
		/// </exception>
		public Comtrade(String cfgFileName, String datFileName,
			Encoding encoding, Boolean isLoadDatFile = true)
		{
			// The CFG must be parsed first, because the DatLayout is built from it and needs its
			// channel layout to read records.
			var cfg = new CfgLayout(cfgFileName, encoding);
			var dat = new DatLayout(cfg, datFileName, encoding);
			// When loading is skipped, the DatLayout exists but holds no records. Saving from that
			// state writes whatever it contains.
			if (isLoadDatFile) dat.Load();

			// The fields are assigned only after both layouts were built, so a read failure throws
			// before any property is set.
			_encoding = encoding;
			CfgLayout = cfg;
			DatLayout = dat;
		}

		/// <summary>
		/// Constructor using configuration and dat file layout
		/// </summary>
		/// <remarks>
		/// This constructor will assume UTF8 encoding has the default
		/// encoding for text and stream operations.
		/// </remarks>
		/// <param name="cfg">
		/// Representation of CFG file. Cannot be null.
		/// </param>
		/// <param name="dat">
		/// Representation of the DAT file. Cannot be null.
		/// </param>
		public Comtrade(CfgLayout cfg, DatLayout dat)
			: this(cfg, dat, Encoding.UTF8)
		{
		}

		/// <summary>
		/// Constructor using configuration and dat file layout
		/// </summary>
		/// <param name="cfg">
		/// Representation of CFG file. Cannot be null.
		/// </param>
		/// <param name="dat">
		/// Representation of the DAT file. Cannot be null.
		/// </param>
		/// <param name="encoding">
		/// Encoding for text and stream operations
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Occur if the encoding is a null reference
		/// </exception>
		public Comtrade(CfgLayout cfg, DatLayout dat, Encoding encoding)
		{
			// The layouts are not checked here, so null cfg or dat is accepted. The save methods
			// then fail or skip when they reach them.
			if (encoding == null) throw new ArgumentNullException("encoding");

			_encoding = encoding;
			CfgLayout = cfg;
			DatLayout = dat;
		}

		/// <summary>
		/// Constructor using configuration, dat, hdr and inf file layout
		/// </summary>
		/// <remarks>
		/// This constructor will assume UTF8 encoding has the default
		/// encoding for text and stream operations.
		/// </remarks>
		/// <param name="cfg">
		/// Representation of CFG file. Cannot be null.
		/// </param>
		/// <param name="dat">
		/// Representation of the DAT file. Cannot be null.
		/// </param>
		/// <param name="hdr">
		/// Representation of the HDR file.
		/// </param>
		/// <param name="inf">
		/// Representation of the INF file.
		/// </param>
		public Comtrade(CfgLayout cfg, DatLayout dat, HdrLayout hdr, InfLayout inf)
			: this(cfg, dat, hdr, inf, Encoding.UTF8)
		{
		}

		/// <summary>
		/// Constructor using configuration, dat, hdr and inf file layout
		/// </summary>
		/// <param name="cfg">
		/// Representation of CFG file. Cannot be null.
		/// </param>
		/// <param name="dat">
		/// Representation of the DAT file. Cannot be null.
		/// </param>
		/// <param name="hdr">
		/// Representation of the HDR file.
		/// </param>
		/// <param name="inf">
		/// Representation of the INF file.
		/// </param>
		/// <param name="encoding">
		/// Encoding for text and stream operations
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Occur if the encoding is a null reference
		/// </exception>
		public Comtrade(CfgLayout cfg, DatLayout dat, HdrLayout hdr, InfLayout inf, Encoding encoding)
			: this(cfg, dat, encoding)
		{
			// HDR and INF may be null. The save methods then write an empty line in their place.
			HdrLayout = hdr;
			InfLayout = inf;
		}

		#endregion

		#region Public Properties
		
		/// <summary>
		/// Representation of the CFG file  
		/// </summary>
		public CfgLayout CfgLayout { get; private set; }

		/// <summary>
		/// Representation of the DAT FILE
		/// </summary>
		public DatLayout DatLayout { get; private set; }

		/// <summary>
		/// Representation of the HDR file
		/// </summary>
		/// <remarks>This property could be a null reference</remarks>
		public HdrLayout HdrLayout { get; private set; }

		/// <summary>
		/// Representation of the INF file
		/// </summary>
		/// <remarks>This property could be a null reference</remarks>
		public InfLayout InfLayout { get; private set; }

		/// <summary>
		/// Encoding for the DAT, HDR and INF files
		/// </summary>
		public Encoding Encoding
		{
			get { return _encoding; }
			set
			{
				if (Encoding == null) throw new ArgumentNullException("Encoding");

				_encoding = value;
				// The new encoding is pushed to each existing layout, so their own text handling
				// and the writes done here use the same encoding.
				if (DatLayout != null) DatLayout.Encoding = value;
				if (HdrLayout != null) HdrLayout.Encoding = value;
				if (InfLayout != null) InfLayout.Encoding = value;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Create a new COMTRADE file, if any file exist with the same name, this file will be overwritten
		/// </summary>
		/// <remarks>
		/// This function doesn't rescale analogs channels and fix analogs sample overflow. To do so,
		/// use the <see cref="SaveCffFile(string, bool, bool, bool)"/> with <c>true</c>
		/// as second parameter.
		/// </remarks>
		/// <param name="fileName">
		/// Filename of the new COMTRADE (.CFF file)
		/// </param>
		/// <param name="createHdr">
		/// Create the HDR file?
		/// </param>
		/// <param name="createInf">
		/// Create the INF file?
		/// </param>
		public void SaveCffFile(String fileName, Boolean createHdr, Boolean createInf)
		{
			// Passing false keeps the channel scaling exactly as it is in CfgLayout.
			SaveCffFile(fileName, false, createHdr, createInf);
		}

		/// <summary>
		/// Create a new COMTRADE file, if any file exist with the same name, this file will be overwritten
		/// <remarks>
		/// The obligatory parameters to save a CFF file (without HDR/INF files) are the <see cref="CfgLayout"/>
		/// and <see cref="DatLayout"/>.
		/// </remarks>
		/// </summary>
		/// <param name="fileName">
		/// Filename of the new COMTRADE (.CFF file)
		/// </param>
		/// <param name="createHdr">
		/// Create the HDR file?
		/// </param>
		/// <param name="createInf">
		/// Create the INF file?
		/// </param>
		/// <param name="fixSampleOverflow">
		/// Fix analogs sample overflow? This will recalculate the
		/// <see cref="AnalogChannel"/> in the <see cref="CfgLayout"/> object
		/// to write the correct values.
		/// </param>
		/// <exception cref="ArgumentException">
		/// Occur if the parameter fileName is not a valid path
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// Occur if the parameter CfgLayout is a null reference
		/// </exception>
		public void SaveCffFile(String fileName, Boolean fixSampleOverflow, 
			Boolean createHdr = false, Boolean createInf = false)
		{
			if (!Extensions.IsPathValid(fileName))
				throw new ArgumentException(Resources.ArgumentException_InvalidFileName);

			if (this.CfgLayout == null)
				throw new ArgumentNullException("CfgLayout");

			if (fixSampleOverflow)
			{
				// Rescaling changes the channels inside CfgLayout itself, so the new factors and
				// limits stay on this object after the save. It has to run before the CFG text is
				// produced, so the written factors match the written samples.
				foreach (var analog in this.CfgLayout.AnalogChannels)
				{
					// update _minimumSample, _maximumSample properties
					analog.AdjustMinAndMaxProperties(this.CfgLayout.DataFileType.Ft);
					// set A, B, min and max properties
					analog.ReScale();
				}                
			}

			// Whatever extension the caller passed, the output is always forced to the CFF
			// extension. The TXT file name further down is derived from this changed name.
			fileName = Path.ChangeExtension(fileName, FileConstants.CffFileExtension);
			using (var fs = File.Create(fileName))
			{
				// write begin file delimiter ------CFG FILE---
				AddText(fs, CfgLayout.CffSeparator + "\r\n");

				// write cfg file layout
				AddText(fs, CfgLayout + "\r\n");

				// write CFF INF file delimiter ------INF FILE----
				AddText(fs, InfLayout.CffSeparator + "\r\n");

				// write INF file layout if object is valid and user want to create one, or "\r\n" if not
				AddText(fs, createInf && this.InfLayout != null ? this.InfLayout.ToString() : "\r\n");

				// write CFF HDR FILE delimiter ------HDR FILE---
				AddText(fs, HdrLayout.CffSeparator + "\r\n");
				

				// write HDR file layout if object is valid and user want to create one, or "\r\n" if not
				AddText(fs, createHdr && this.HdrLayout != null ? this.HdrLayout.ToString() : "\r\n");

				// write CFF DAT separator and DAT file contents
				if (this.DatLayout != null)
				{
					// The DAT separator comes from the DatLayout instance, unlike the other three
					// section separators. If DatLayout is null, the file ends after the HDR
					// section with no DAT section at all.
					AddText(fs, DatLayout.GetFileSeparator() + "\r\n");
					// The record format follows the type declared in the CFG, not anything held by
					// DatLayout, so both objects must agree on the file type.
					switch (this.CfgLayout.DataFileType.Ft)
					{
						case FileType.Ascii:
							// The writer is deliberately not disposed: disposing it would also
							// close fs. Flush must come before the raw byte write below, or
							// buffered record text would land after that byte.
							var sw = new StreamWriter(fs, _encoding);
							DatLayout.WriteRecordsAscii(sw);
							sw.Flush();
							// This single byte is written to the stream directly, after the
							// flushed ASCII records, so it always ends the CFF file in ASCII mode.
							// The binary branches do not append it.
							fs.Write(new byte[] { 0x1a }, 0, 1);
							break;
						case FileType.Binary:
							DatLayout.WriteRecordsBinary(fs);
							break;
						case FileType.Binary32:
							DatLayout.WriteRecordsBinary32(fs);
							break;
						case FileType.Float32:
							DatLayout.WriteRecordsFloat32(fs);
							break;
						default:
							throw new ArgumentOutOfRangeException(Resources.Argument_InvalidDatFileType);
					}                    
				}                
			}
            
			// write txt file is necessary
			if (createHdr && this.HdrLayout != null && !String.IsNullOrWhiteSpace(this.HdrLayout.TxtContent))
			{
				// The TXT companion is written only when HDR output was requested and its content
				// is not empty or whitespace. A TXT file from an earlier save is otherwise left
				// untouched.
				var txtFileName = Path.ChangeExtension(fileName, FileConstants.TxtFileExtension);
				using (var fs = File.Create(txtFileName))
				{
					AddText(fs, this.HdrLayout.TxtContent);
				}
			}
		}

		/// <summary>
		/// Save a set of files, if <see cref="CfgLayout"/> or <see cref="DatLayout"/> fields representation are null reference
		/// a new file will be created like an empty one.
		/// </summary>
		/// <remarks>
		/// If the file extension is not CFG, a CFF file is saved, as <see cref="SaveCffFile(string, Boolean, Boolean)"/> does.
		/// </remarks>
		/// <param name="fileName">
		/// File name of CFG file to save
		/// </param>
		/// <param name="createHdr">
		/// Create HDR file?
		/// </param>
		/// <param name="createInf">
		/// Create INF file?
		/// </param>
		public void SaveFiles(String fileName, Boolean createHdr = false, Boolean createInf = false)
		{
			// The extension must equal the CFG constant exactly. Any other extension, including
			// none, sends the save down the combined CFF path.
			if (Path.GetExtension(fileName).Equals(FileConstants.CfgFileExtension))
				SaveFiles(fileName, false, createHdr, createInf);
			else
				SaveCffFile(fileName, false, createHdr, createInf);
		}

		/// <summary>
		/// Save a set of files, if <see cref="CfgLayout"/> or <see cref="DatLayout"/> fields representation are null reference
		/// a new file will be created like an empty one.
		/// </summary>
		/// <param name="fileName">
		/// File name of CFG file to save
		/// </param>
		/// <param name="fixSampleOverflow">
		/// Fix analogs sample overflow? This will recalculate the
		/// <see cref="AnalogChannel"/> in the <see cref="CfgLayout"/> object
		/// to write the correct values.
		/// </param>
		/// <param name="createHdr">
		/// Create HDR file?
		/// </param>
		/// <param name="createInf">		
		/// Create INF file?
		/// </param>		
		/// <remarks>
		/// This function will overwrite any existing file.
		/// <para></para>
		/// If an exception is thrown, some files could be created and some not.
		/// <para></para>
		/// If the HDR object is a null reference, a HDR file will be created in the same
		/// manner as the <see cref="HdrLayout"/> does, all in empty mode.
		/// The same happens if the INF object is a null reference.
		/// </remarks>
		/// <exception cref="ArgumentException">
		/// Occur if the File name parameter is not a valid path
		/// </exception>
		public void SaveFiles(String fileName, Boolean fixSampleOverflow,
			Boolean createHdr, Boolean createInf)
		{
			if (!Extensions.IsPathValid(fileName))
				throw new ArgumentException(Resources.ArgumentException_InvalidFileName);

			if (fixSampleOverflow)
			{
				// This must run before the CFG file is written below, so the CFG factors and the
				// DAT samples come from the same rescaled channels. The channels stay modified
				// after the call.
				foreach (var analog in this.CfgLayout.AnalogChannels)
				{
					// update _minimumSample, _maximumSample properties
					analog.AdjustMinAndMaxProperties(this.CfgLayout.DataFileType.Ft);
					// set A, B, min and max properties
					analog.ReScale();
				}
			}

			// Write CFG into stream
			var cfgFileName = Path.ChangeExtension(fileName, FileConstants.CfgFileExtension);
			// File.Create overwrites any existing file. The files are written one after another,
			// so a failure later on leaves the earlier ones already replaced.
			using (var fs = File.Create(cfgFileName))
			{
				// write cfg file layout
				AddText(fs, this.CfgLayout.ToString());
			}

			// write HDR file if requested.
			if (createHdr)
			{
				var hdrFileName = Path.ChangeExtension(fileName, FileConstants.HdrFileExtension);
				// With a null HdrLayout, a HDR file containing only a CRLF is still created
				// whenever createHdr is true.
				using (var fs = File.Create(hdrFileName))
				{
					// write HDR file layout if object is valid
					AddText(fs, HdrLayout != null ? this.HdrLayout.ToString() : "\r\n");
				}

				// The TXT file depends on createHdr. With HDR output off, no TXT file is written
				// even if content exists.
				if (this.HdrLayout != null && !String.IsNullOrWhiteSpace(this.HdrLayout.TxtContent))
				{
					var txtFileName = Path.ChangeExtension(fileName, FileConstants.TxtFileExtension);
					using (var fs = File.Create(txtFileName))
					{
						AddText(fs, this.HdrLayout.TxtContent);
					}
				}
			}

            if (createInf)
            {
                // As with HDR, a null InfLayout still yields an INF file holding only a CRLF.
                var infFileName = Path.ChangeExtension(fileName, FileConstants.InfFileExtension);
                using (var fs = File.Create(infFileName))
                {
                    // write INF file layout if object is valid, or "\r\n" if not
                    AddText(fs, this.InfLayout != null ? this.InfLayout.ToString() : "\r\n");
                }
            }

			// Write Dat into stream
			var datFileName = Path.ChangeExtension(fileName, FileConstants.DatFileExtension);
			// The DAT file is written last, so an unknown file type throws only after the CFG,
			// HDR, INF and TXT files already exist.
			using (var fs = File.Create(datFileName))
			{
				switch (this.CfgLayout.DataFileType.Ft)
				{
					case FileType.Ascii:
						// Disposing this writer also closes fs. That is harmless here, since
						// nothing else is written to the DAT file and the outer using then
						// disposes an already closed stream.
						using (var sw = new StreamWriter(fs, _encoding))
							this.DatLayout.WriteRecordsAscii(sw);
						break;
					case FileType.Binary:
						this.DatLayout.WriteRecordsBinary(fs);
						break;
					case FileType.Binary32:
						this.DatLayout.WriteRecordsBinary32(fs);
						break;
					case FileType.Float32:
						this.DatLayout.WriteRecordsFloat32(fs);
						break;
					default:
						throw new ArgumentOutOfRangeException(Resources.Argument_InvalidDatFileType);
				}
			}
		}

		/// <summary>
		/// Text is encoded with the current Encoding and no preamble is added, because GetBytes
		/// never emits a byte order mark. Every section of one file shares that encoding.
		/// </summary>
		private void AddText(FileStream fs, string value)
		{
			if (fs == null) throw new ArgumentNullException("fs");

			Byte[] info = _encoding.GetBytes(value);
			fs.Write(info, 0, info.Length);
		}

		/// <summary>
		/// Only the CFG and DAT layouts are disposed. HDR and INF are just dropped, and CfgLayout
		/// and DatLayout keep their disposed instances.
		/// </summary>
		public void Dispose()
		{
			this.CfgLayout?.Dispose();
			this.DatLayout?.Dispose();

			HdrLayout = null;
			InfLayout = null;
		}

		#endregion
	}
}
