namespace Solnedor.NS.AppFinder
{
    public delegate void AllChecksCompletedCallback(DFAppChecker inAppChecker);
}
