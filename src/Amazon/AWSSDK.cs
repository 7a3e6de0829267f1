/*
 * Declares the logging option enums, a callback type for Cognito Identity results, ICloneable and
 * ordered-dictionary interfaces in Amazon.MissingTypes, and the Mobile Analytics client contract.
 * PutEventsAsync returns nothing, so its outcome reaches the caller only through the callback.
 */
namespace Amazon
{
	public enum LogMetricsFormatOption
	{
		Standard = 0,
		JSON = 1
	}

	[System.Flags]
	public enum LoggingOptions
	{
		None = 0,
		Log4Net = 1,
		SystemDiagnostics = 2,
		UnityLogger = 3
	}

	public enum ResponseLoggingOption
	{
		Never = 0,
		OnError = 1,
		Always = 2
	}
}

namespace Amazon.CognitoIdentity
{
	public delegate void AmazonCognitoIdentityCallback<TResponse>(AmazonCognitoIdentityResult<TResponse> result);
}

namespace Amazon.MissingTypes
{
	public interface ICloneable
	{
		object Clone();
	}

	public interface IOrderedDictionary : System.Collections.IDictionary, System.Collections.IEnumerable, System.Collections.ICollection
	{
		object this[int index] { get; set; }

		new System.Collections.IDictionaryEnumerator GetEnumerator();

		void Insert(int index, object key, object value);

		void RemoveAt(int index);
	}
}

namespace Amazon.MobileAnalytics
{
	public interface IAmazonMobileAnalytics : System.IDisposable
	{
		/// <summary>
		/// options defaults to null, so callers may leave it out.
		/// </summary>
		void PutEventsAsync(Amazon.MobileAnalytics.Model.PutEventsRequest request, Amazon.Runtime.AmazonServiceCallback<Amazon.MobileAnalytics.Model.PutEventsRequest, Amazon.MobileAnalytics.Model.PutEventsResponse> callback, Amazon.Runtime.AsyncOptions options = null);
	}
}
