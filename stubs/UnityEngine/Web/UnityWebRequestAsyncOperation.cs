// Stand-in for UnityEngine.Networking.UnityWebRequestAsyncOperation (Unity engine): what SendWebRequest returns.
namespace UnityEngine.Networking
{
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		readonly UnityWebRequest request;

		internal UnityWebRequestAsyncOperation(UnityWebRequest request)
		{
			this.request = request;
		}

		public override bool isDone { get { return request.isDone; } }
		public override float progress { get { return request.downloadProgress; } }
	}
}
