using Xunit;

// The tests share the stand-ins' links, static events and the one program folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
