Public Class GenFunction
    Public Function GetDateString(ByVal value As Object, ByVal format As String) As String
        Return CDate(value).ToString(format)
    End Function
End Class
