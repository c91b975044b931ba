// Stand-in for the licence check (Taltedex.Hut.Verification.VerificationManager): the licence server can't be had, so every token is refused.
namespace Taltedex.Hut.Verification
{
	public sealed class VerificationManager : IDisposable
	{
		/// <summary>Always false: no token, key, setting or date makes a premium token verify here.</summary>
		public bool VerifyPremium (string token, string systemId) => false;

		public void Dispose () { }
	}
}
