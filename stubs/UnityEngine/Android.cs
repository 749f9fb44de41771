// Plain stand-in for the Unity engine's Java bridge: there is no Java VM here, so each static
// call and set goes to the log, and objects handed back are stand-ins of their own.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject (string className)
		{
			this.className = className;
		}

		public T Call<T> (string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject (this.className + "." + methodName + "()");
		}

		public override string ToString ()
		{
			return this.className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}

		public T GetStatic<T> (string fieldName)
		{
			return (T)(object)new AndroidJavaObject (this.className + "." + fieldName);
		}

		public void SetStatic<T> (string fieldName, T value)
		{
			Debug.Log ("Java " + this.className + "." + fieldName + " = " + value);
		}

		public void CallStatic (string methodName, params object[] args)
		{
			Debug.Log ("Java " + this.className + "." + methodName + "(" + string.Join (", ", args) + ")");
		}
	}
}
