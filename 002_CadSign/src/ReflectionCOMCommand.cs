using System.Reflection;
using Microsoft.VisualBasic;

namespace CadSign
{
  /// <summary>
  /// Calls the COM signing component late-bound by its ProgID.
  /// </summary>
  public static class ReflectionCOMCommand
  {
    private const string ProgId = "CadSign.SignCommand";

    /// <summary>
    /// Creates a new signing component and calls the named method with the given arguments.
    /// </summary>
    public static object CADSignMethod(string methodName, object[] args)
    {
      object sign = Interaction.CreateObject(ProgId);
      return sign.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod, null, sign, args);
    }
  }
}
