' Lists the SESSION_LOCK rows whose LOCK_TYPE matches the SessionSelect value, and lets the user
' end a listed session and remove its lock row. Every handler opens its own connection through
' OpenConnection, builds parameterized commands with NewCommand, and calls BindSessionLocks
' afterwards so the grid shows the changed table. KillBtn_Click reads the selected row's key
' values from hidden fields.
Imports System.Data
Imports System.Data.Common
Imports System.Configuration
Imports System.Text.RegularExpressions

Partial Class IP_SysatroSessionLock
    Inherits System.Web.UI.Page

    Protected Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles Me.Load
        ' Binding happens only on first load; after that, the grid is rebound only by the button
        ' handlers.
        If Not IsPostBack Then BindSessionLocks()
    End Sub

    Protected Sub GetLockBtn_Click(ByVal sender As Object, ByVal e As System.EventArgs)
        BindSessionLocks()
    End Sub

    Protected Sub KillBtn_Click(ByVal sender As Object, ByVal e As System.EventArgs)
        ' CLng throws on empty or non-numeric hidden values, before any connection is opened.
        Dim sid As Long = CLng(orasidHidden.Value), serial As Long = CLng(oraSerialHidden.Value)
        Using con As DbConnection = OpenConnection()
            ' KILL_SESSION runs before the delete, so if the call throws, the lock row is kept and
            ' stays listed.
            NewCommand(con, "CALL KILL_SESSION(:sid, :serial)", sid, serial).ExecuteNonQuery()
            ' All six key values must match, so only the selected lock row is deleted.
            NewCommand(con, "DELETE FROM SESSION_LOCK WHERE OPN_ORASID = :sid AND OPN_ORASERIAL = :serial AND VSC_SLNOUNIQ = :vsc" & _
                " AND DO_CODE = :docode AND TRC_SCREEN = :scrn AND TRC_WEBSESSIONID = :websessid", sid, serial, _
                CLng(vscslnohidden.Value), docodeHidden.Value, tscrnHidden.Value, tscwebsessionid.Value).ExecuteNonQuery()
        End Using
        BindSessionLocks()
    End Sub

    Private Sub BindSessionLocks()
        Dim dt As New DataTable
        Using con As DbConnection = OpenConnection()
            ' dt.Load reads everything while the connection is open, so the table stays filled
            ' after Using closes it.
            dt.Load(NewCommand(con, "SELECT * FROM SESSION_LOCK WHERE LOCK_TYPE = :locktype ORDER BY OPS_PROCESSDT", CInt(SessionSelect.Value)).ExecuteReader())
        End Using
        SessionLockSearch.DataSource = dt
        SessionLockSearch.DataBind()
    End Sub

    Private Function OpenConnection() As DbConnection
        Dim setting As ConnectionStringSettings = ConfigurationManager.ConnectionStrings("ConnectionString")
        ' The provider comes from the ProviderName in config, and a missing "ConnectionString"
        ' entry throws here.
        Dim con As DbConnection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection()
        con.ConnectionString = setting.ConnectionString
        con.Open()
        Return con
    End Function

    ' Binds the values, in order, to the :name variables of the SQL
    Private Function NewCommand(ByVal con As DbConnection, ByVal sql As String, ByVal ParamArray values() As Object) As DbCommand
        Dim cmd As DbCommand = con.CreateCommand()
        cmd.CommandText = sql
        ' Names are matched in order of appearance, so each value must follow its placeholder's
        ' position, and there must be at least as many placeholders as values.
        Dim names As MatchCollection = Regex.Matches(sql, ":(\w+)")
        For i As Integer = 0 To values.Length - 1
            Dim param As DbParameter = cmd.CreateParameter()
            ' Group 1 holds the name without its colon, so ":sid" becomes "sid".
            param.ParameterName = names(i).Groups(1).Value
            param.Value = values(i)
            cmd.Parameters.Add(param)
        Next
        Return cmd
    End Function
End Class
