using Xunit;

// The programs under test keep process-wide state (USERPROFILE, Form1's static configuration), so the
// test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
