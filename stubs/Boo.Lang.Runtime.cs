// Stand-in for Boo.Lang.Runtime, the runtime helpers that UnityScript compiled code calls: only
// the string concatenation the game uses.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// UnityScript's `"text" + value`: a null adds nothing.
		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		// A value prints as object.ToString() (so numbers print as C# prints them); a null adds nothing.
		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, rhs == null ? null : rhs.ToString());
		}
	}
}
