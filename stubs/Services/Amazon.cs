// Stand-in for the Amazon AWS SDK types that src/Amazon/AWSSDK.cs names and no file declares (Cognito result, service callback and options, Mobile Analytics PutEvents); nothing calls them.
namespace Amazon.CognitoIdentity
{
	public class AmazonCognitoIdentityResult<TResponse>
	{
	}
}

namespace Amazon.Runtime
{
	public delegate void AmazonServiceCallback<TRequest, TResponse>(TRequest request, TResponse response);

	public class AsyncOptions
	{
	}
}

namespace Amazon.MobileAnalytics.Model
{
	public class PutEventsRequest
	{
	}

	public class PutEventsResponse
	{
	}
}
