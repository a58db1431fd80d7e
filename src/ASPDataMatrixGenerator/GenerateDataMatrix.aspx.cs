/*
 * Serves a Data Matrix barcode image, built from request parameters, straight into the HTTP
 * response. On page load the handler reads optional query or form values and copies them onto one
 * barcode control held in a field. It then picks GIF or JPEG output and writes the image to the
 * response stream at the requested size. A parameter that is missing or empty leaves the control's
 * own setting in place.
 */
using System; 
using System.ComponentModel; 
using System.Drawing; 
using System.Drawing.Imaging; 
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using Barcodes.DataMatrix; 
 
namespace ASPDataMatrixGenerator 
{ 
	/// <summary> 
	/// Summary description for GenerateDataMatrix. 
	/// </summary> 
	public class GenerateDataMatrix : System.Web.UI.Page 
	{ 
		/// <summary>
		/// Created in the constructor, so each page instance configures its own control.
		/// </summary>
		private DataMatrixWebControl DataMatrixWebControl1; 
 
		public GenerateDataMatrix() 
		{ 
			DataMatrixWebControl1 = new DataMatrixWebControl(); 
		} 
 
		private void Page_Load(object sender, System.EventArgs e) 
		{ 
			// Set true before the property assignments and cleared just before the write, so all
			// configuration happens while it is true.
			DataMatrixWebControl1.FreezeEncode = true; 
			// Output size defaults to 100 by 100 when w or h is absent or empty; a non-numeric
			// value makes Convert.ToInt32 throw a FormatException.
			int w=100; 
			int h=100; 
			if(Request.Params.Get("w")!=null & Request.Params.Get("w")!="") 
			{ 
				w=Convert.ToInt32(Request.Params.Get("w")); 
			} 
			if(Request.Params.Get("h")!=null & Request.Params.Get("h")!="") 
			{ 
				h=Convert.ToInt32(Request.Params.Get("h")); 
			} 
			if(Request.Params.Get("data")!=null & Request.Params.Get("data")!="") 
			{ 
				DataMatrixWebControl1.DataToEncode=Request.Params.Get("data"); 
			} 
			if(Request.Params.Get("fmt")!=null & Request.Params.Get("fmt")!="") 
			{ 
				// The values for fmt, mode, angle, alignh and alignv are integers cast directly to
				// the control's enum types.
				DataMatrixWebControl1.PreferredFormat=(PreferredFormats)Convert.ToInt32(Request.Params.Get("fmt")); 
			} 
			if(Request.Params.Get("mode")!=null & Request.Params.Get("mode")!="") 
			{ 
				DataMatrixWebControl1.EncodingMode=(EncodingModes)Convert.ToInt32(Request.Params.Get("mode")); 
			} 
			if(Request.Params.Get("angle")!=null & Request.Params.Get("angle")!="") 
			{ 
				DataMatrixWebControl1.Orientation=(Orientations)Convert.ToInt32(Request.Params.Get("angle")); 
			} 
			if(Request.Params.Get("quiet")!=null & Request.Params.Get("quiet")!="") 
			{ 
				// Only y or yes, in any letter case, turns the quiet zone on; any other non-empty
				// value turns it off.
				string quiet=Request.Params.Get("quiet").ToLower(); 
				DataMatrixWebControl1.QuietZone = quiet.Equals("y") || quiet.Equals("yes"); 
			} 
			if(Request.Params.Get("alignh")!=null & Request.Params.Get("alignh")!="") 
			{ 
				DataMatrixWebControl1.AlignH=(HorizontalAlignment)Convert.ToInt32(Request.Params.Get("alignh")); 
			} 
			if(Request.Params.Get("alignv")!=null & Request.Params.Get("alignv")!="") 
			{ 
				DataMatrixWebControl1.AlignV=(VerticalAlignment)Convert.ToInt32(Request.Params.Get("alignv")); 
			} 
			if(Request.Params.Get("bcolor")!=null & Request.Params.Get("bcolor")!="") 
			{ 
				// The colour is read as hexadecimal RGB and the alpha byte is forced to opaque, so
				// bcolor=ff0000 gives 0xFFFF0000, solid red.
				DataMatrixWebControl1.BackColor=Color.FromArgb((int) (0xff000000 | Convert.ToInt32(Request.Params.Get("bcolor"), 16))); 
			} 
			if(Request.Params.Get("fcolor")!=null & Request.Params.Get("fcolor")!="") 
			{ 
				DataMatrixWebControl1.ForeColor = Color.FromArgb((int) (0xff000000 | Convert.ToInt32(Request.Params.Get("fcolor"), 16) )); 
			} 
			if(Request.Params.Get("qjpeg")!=null & Request.Params.Get("qjpeg")!="") 
			{ 
				DataMatrixWebControl1.JPEGQuality=Convert.ToInt32(Request.Params.Get("qjpeg")); 
			} 
			// GIF is the default; only img=jpg or img=jpeg switches both the content type and the
			// encoder, which keeps the two in step.
			Response.ContentType="image/gif"; 
			System.Drawing.Imaging.ImageFormat fmtw = ImageFormat.Gif; 
			if(Request.Params.Get("img")!=null & Request.Params.Get("img")!="") 
			{ 
				string fmt=Request.Params.Get("img").ToLower(); 
				if(fmt.Equals("jpg") || fmt.Equals("jpeg")) 
				{ 
					Response.ContentType="image/jpeg"; 
					fmtw = ImageFormat.Jpeg; 
				} 
			} 
			DataMatrixWebControl1.FreezeEncode = false; 
			ErrorCodes e2=DataMatrixWebControl1.WriteToBinaryStream(Response.OutputStream,w,h,fmtw); 
			// A result other than NoError becomes an ApplicationException, so the request fails
			// instead of ending without an error.
			if(e2!=ErrorCodes.NoError) 
			{ 
				throw new System.ApplicationException("Error WriteToBinaryStream"); 
			} 
		} 
 
		#region Web Form Designer generated code 
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event before base.OnInit raises Init.
		/// </summary>
		override protected void OnInit(EventArgs e) 
		{ 
			// 
			// CODEGEN: This call is required by the ASP.NET Web Form Designer. 
			// 
			InitializeComponent(); 
			base.OnInit(e); 
		} 
		
		/// <summary> 
		///		Required method for Designer support - do not modify 
		///		the contents of this method with the code editor. 
		/// </summary> 
		private void InitializeComponent() 
		{ 
			this.Load += new System.EventHandler(this.Page_Load); 
		} 
		#endregion 
	} 
} 
