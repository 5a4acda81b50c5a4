namespace Com.Google.Android.Gms.Common.Api {
/// <summary>Represents the final result of invoking an API method.</summary>
public interface Result {
/// <summary>
/// Check this status first; a failed request may carry null data, as getPlayerStats notes.
/// </summary>
Status getStatus();
}
/// <summary>Provides a mechanism for receiving the results from an API method.</summary>
/// <remarks>
/// Upon completion of the asynchronous request, the ResultCallback will be invoked with the
/// Result from the request.
/// </remarks>
public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result {
/// <summary>Called when the results are ready.</summary>
void onResult(R arg_Result_1);
}
}
