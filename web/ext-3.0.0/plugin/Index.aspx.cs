/*
 * Handles one posted image upload on page load. The file is rejected if it is too large or its
 * extension is not allowed; otherwise it is saved under a per-day folder with a timestamp name.
 * The page then writes a small object literal with a success flag and either the file path or a
 * message. Alert and ReturnImg write that response, and CheckExt does the extension test.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Globalization;
public partial class _Default : System.Web.UI.Page
{
    /// 上传文件存放路径
    private string FileSavePath = "upload/";
    /// 文件上传完成后的路径
    private string ReturnFilePath = "ext-3.0.0/plugin/upload/";
    /// 允许上传的文件类型
    private string[] FileExt = { ".gif", ".jpg", ".png", ".bmp" };
    /// 允许的文件大小(<=100≈100K)
    private int MaxSize = 100000;//Unit：byte 

    /// 提示信息
    private string[] MSG1 = { "上传文件大小超过限制.", "上传文件扩展名是不允许的扩展名.", "上传文件失败\\n请重试."};
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first posted file is read.
        HttpPostedFile File = Request.Files[0];
        string FileName = Path.GetFileName(File.FileName);//原始文件名称
        //得到源文件文件名和扩展名
             
        if (FileName != "")
        {
            // ContentLength is in bytes, so 100000 passes and 100001 is rejected.
            if (File.ContentLength > MaxSize)
            {
                //文件大小超过限制
                Alert(MSG1[0]);
                return;
            }
            // Lowercased because CheckExt compares exactly, so "A.JPG" still matches ".jpg".
            string FileEs = Path.GetExtension(FileName).ToLower();
            if (CheckExt(FileExt, FileEs))
            {
                string NewName = ""; //定义新文件名
                string FilePath = "";//定义文件相对路径
                DateTime CurDateTime = DateTime.Now;//获取系统当前时间

                // ffff adds ten-thousandths of a second, giving for example
                // 2008-09-02-16-53-21-1234.jpg.
                NewName = CurDateTime.ToString("yyyy-MM-dd-HH-mm-ss-ffff", DateTimeFormatInfo.InvariantInfo) + FileEs; //使用2008-09-02-16-53-21+文件类型重命名

                // Reads the clock a second time to name the day folder, for example 20080902.
                string NowMonth = System.DateTime.Now.ToString("yyyyMMdd", DateTimeFormatInfo.InvariantInfo);//得到一个时间文件名防止重复
                //判断当前时间的文件价是存在，如果不存在建立一个
                try
                {
                    if (!Directory.Exists(Server.MapPath(FileSavePath + NowMonth)))
                    {
                        Directory.CreateDirectory(Server.MapPath(FileSavePath + NowMonth));
                    }
                    // SaveAs needs a physical path, so the virtual folder is mapped first.
                    File.SaveAs(Server.MapPath(FileSavePath + NowMonth + "/") + NewName);
                }
                catch
                {
                    //文件上传失败
                    Alert(MSG1[2]);
                    return;
                }
                // Built from ReturnFilePath, not FileSavePath, so the client receives a path
                // relative to a different base than the save folder.
                FilePath = ReturnFilePath + NowMonth + "/" + NewName;
                //上传成功返回文件路径
                ReturnImg(FilePath);

            }
            else
            {
                //上传文件扩展名是不允许的扩展名
                Alert(MSG1[1]);

            }
        }
    }
    #region 警告窗口模式
    /// 警告窗口
    public void Alert(string msg)
    {
        // On failure the message is carried in the fileURL field.
        Response.Write("{success:'false',fileURL:'" + msg+"'}");
    }
    #endregion
    #region 返回上传页面
    public void ReturnImg(string imgUrl)
    {
        Response.Write("{success:'true',fileURL:'" + imgUrl+"'}");

    }
    #endregion
    #region  验证文件扩展名
    /// 验证文件扩展名
    /// <param name="ExtStr">扩展名字符串</param>
    /// <param name="fileExt">文件扩展名</param>
    private bool CheckExt(string[] ExtStr, string fileExt)
    {
        for (int i = 0; i < ExtStr.Length; i++)
        {
            if (ExtStr[i] == fileExt)
            {
                return true ;
            }
        }
        return false ;
    }
    #endregion
    #region  根据完全限定名得到文件名
    /// 根据完全限定名得到文件名
    /// <param name="FullName">完全限定名</param>
    private string GetFileName(string FullName)
    {
        string FileName = string .Empty;
        // With no backslash, i is -1, so the whole string is returned: "a.gif" gives Substring(0,
        // 5).
        int i = FullName.LastIndexOf("\\");
        FileName = FullName.Substring(i + 1, FullName.Length - i - 1);
        return FileName;
    }
    #endregion

}
