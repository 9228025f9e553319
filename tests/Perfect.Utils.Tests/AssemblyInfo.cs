using Xunit;

// Windows Forms under Mono and the static state of the library (MyLib's currency, the download
// cancel flag, the culture) are shared, so the test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
