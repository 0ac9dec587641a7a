/*
 * Generates a new four-character code on every request and stores it in session before drawing.
 * The drawn PNG bytes become the whole response body.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.UI;

/// <summary>
/// The captcha: draws a random code into a PNG image and keeps its text in Session["ValidateCode"].
/// </summary>
public partial class ValidateCode : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The 32-character alphabet leaves out I, O, 0 and 1, which look alike.
        const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        Random random = new Random();
        string code = "";
        for (int i = 0; i < 4; i++)
        {
            code += chars[random.Next(chars.Length)];
        }
        Session["ValidateCode"] = code;
        // The bitmap, graphics and stream are all disposed when the block ends, after ToArray has
        // copied the bytes out.
        using (Bitmap image = new Bitmap(70, 24))
        using (Graphics g = Graphics.FromImage(image))
        using (MemoryStream ms = new MemoryStream())
        {
            g.Clear(Color.White);
            for (int i = 0; i < 20; i++)
            {
                // Twenty random silver lines across the 70 by 24 canvas sit under the text as
                // noise.
                g.DrawLine(Pens.Silver, random.Next(70), random.Next(24), random.Next(70), random.Next(24));
            }
            g.DrawString(code, new Font(FontFamily.GenericMonospace, 14, FontStyle.Bold), Brushes.DarkBlue, 4, 2);
            image.Save(ms, ImageFormat.Png);
            Response.ContentType = "image/png";
            Response.BinaryWrite(ms.ToArray());
        }
    }
}
