using Xunit;

// The tests share process-wide state (the open project in DataProvider, the user settings, the
// static constants and WinForms), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
