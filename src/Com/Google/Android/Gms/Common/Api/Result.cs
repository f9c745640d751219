/*
 * Declares the contract for a finished result that reports a status, and a callback typed to
 * receive such a result.
 */
namespace Com.Google.Android.Gms.Common.Api {

	public interface Result {
		Status getStatus();
	}

	public interface ResultCallback<R> where R : Result {
		void onResult(R result);
	}
}
