using System;
using System.Configuration;
using MySqlConnector;

/// <summary>
/// Sign-in checks of the staff pages.
/// </summary>
public class JudgeLogin
{
    /// <summary>
    /// Whether the role aLimit holds the permission named limitName. The one caller (SearchIP)
    /// ignores the answer and goes on with its change.
    /// </summary>
    public static bool JudgeAdmin(string aLimit, string limitName)
    {
        using (MySqlConnection con = new MySqlConnection(ConfigurationManager.AppSettings["conStr"]))
        {
            con.Open();
            MySqlCommand cmd = new MySqlCommand("select count(*) from tb_role r join tb_roleLimit rl on rl.roleID=r.roleID join tb_limit l on l.limitID=rl.limitID where r.roleName=@p0 and l.limitName=@p1", con);
            cmd.Parameters.AddWithValue("@p0", aLimit);
            cmd.Parameters.AddWithValue("@p1", limitName);
            return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
        }
    }
}
