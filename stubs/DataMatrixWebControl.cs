// Stand-in for Barcodes.DataMatrix, a commercial web control that can't be had:
// ZXing.Net encodes the symbol, System.Drawing draws the picture.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.UI.WebControls;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;

namespace Barcodes.DataMatrix
{
	public enum ErrorCodes { NoError, InvalidData, InvalidSize }

	public enum PreferredFormats
	{
		Auto, Format10x10, Format12x12, Format14x14, Format16x16, Format18x18, Format20x20, Format22x22,
		Format24x24, Format26x26, Format32x32, Format36x36, Format40x40, Format44x44, Format48x48, Format52x52,
		Format64x64, Format72x72, Format80x80, Format88x88, Format96x96, Format104x104, Format120x120,
		Format132x132, Format144x144, Format8x18, Format8x32, Format12x26, Format12x36, Format16x36, Format16x48
	}

	public enum EncodingModes { Ascii, C40, Text, X12, Edifact, Base256 }

	public enum Orientations { Degree0 = 0, Degree90 = 90, Degree180 = 180, Degree270 = 270 }

	public enum HorizontalAlignment { Left, Center, Right }

	public enum VerticalAlignment { Top, Middle, Bottom }

	public class DataMatrixWebControl : WebControl
	{
		public bool FreezeEncode { get; set; }
		public string DataToEncode { get; set; }
		public PreferredFormats PreferredFormat { get; set; }
		public EncodingModes EncodingMode { get; set; }
		public Orientations Orientation { get; set; }
		public bool QuietZone { get; set; }
		public HorizontalAlignment AlignH { get; set; }
		public VerticalAlignment AlignV { get; set; }
		public int JPEGQuality { get; set; }

		public DataMatrixWebControl()
		{
			ForeColor = Color.Black;
			BackColor = Color.White;
			QuietZone = true;
			DataToEncode = "";
			JPEGQuality = 100;
		}

		public ErrorCodes WriteToBinaryStream(Stream stream, int width, int height, ImageFormat format)
		{
			Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
			hints[EncodeHintType.DATA_MATRIX_SHAPE] = SymbolShapeHint.FORCE_SQUARE;
			hints[EncodeHintType.DATA_MATRIX_DEFAULT_ENCODATION] = (int)EncodingMode;
			hints[EncodeHintType.MARGIN] = QuietZone ? 1 : 0;
			if (PreferredFormat != PreferredFormats.Auto)
			{
				// the name holds rows x columns
				string[] size = PreferredFormat.ToString().Substring(6).Split('x');
				hints[EncodeHintType.MIN_SIZE] = new Dimension(Convert.ToInt32(size[1]), Convert.ToInt32(size[0]));
				if (size[0] != size[1])
				{
					hints[EncodeHintType.DATA_MATRIX_SHAPE] = SymbolShapeHint.FORCE_RECTANGLE;
				}
			}
			BitMatrix matrix;
			try
			{
				matrix = new DataMatrixWriter().encode(DataToEncode, BarcodeFormat.DATA_MATRIX, 0, 0, hints);
			}
			catch
			{
				return ErrorCodes.InvalidData;
			}
			Bitmap symbol = new Bitmap(matrix.Width, matrix.Height);
			for (int y = 0; y < matrix.Height; y++)
			{
				for (int x = 0; x < matrix.Width; x++)
				{
					if (matrix[x, y])
					{
						symbol.SetPixel(x, y, Color.Black);
					}
				}
			}
			symbol.RotateFlip((RotateFlipType)((int)Orientation / 90));
			int module = Math.Min(width / symbol.Width, height / symbol.Height);
			if (module == 0)
			{
				return ErrorCodes.InvalidSize;
			}
			int left = (width - symbol.Width * module) * (int)AlignH / 2;
			int top = (height - symbol.Height * module) * (int)AlignV / 2;
			Bitmap picture = new Bitmap(width, height);
			Graphics graphics = Graphics.FromImage(picture);
			graphics.Clear(BackColor);
			Brush brush = new SolidBrush(ForeColor);
			for (int y = 0; y < symbol.Height; y++)
			{
				for (int x = 0; x < symbol.Width; x++)
				{
					if (symbol.GetPixel(x, y).A != 0)
					{
						graphics.FillRectangle(brush, left + x * module, top + y * module, module, module);
					}
				}
			}
			EncoderParameters parameters = new EncoderParameters(1);
			parameters.Param[0] = new EncoderParameter(Encoder.Quality, JPEGQuality);
			MemoryStream memory = new MemoryStream();
			foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
			{
				if (codec.FormatID == format.Guid)
				{
					picture.Save(memory, codec, parameters);
				}
			}
			memory.WriteTo(stream);
			return ErrorCodes.NoError;
		}
	}
}
