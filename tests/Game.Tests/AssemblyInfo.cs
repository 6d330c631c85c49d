using Xunit;

// Tests that drive the game's classes in this process share the engine's static state: they form one collection, run one at a time.
// Flow test classes each start their own server stand-in on their own ports and run side by side.
[assembly: CollectionBehavior(MaxParallelThreads = 4)]
