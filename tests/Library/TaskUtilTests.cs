/*
 * Checks that TaskUtil's parallel and serial helpers both take eight tasks and return all eight
 * results in argument order.
 */
using jp.co.zenvilia.KzemiApiClient.Utils;
using Xunit;

namespace jp.co.zenvilia.Tests.Library;

public class TaskUtilTests
{
    [Fact]
    public async Task EightTasks_ReturnEveryResult_InParallelAndInSerial()
    {
        // The tasks are already completed, so the test checks results and their order, not timing.
        Task<int> N(int value) => Task.FromResult(value);

        var parallel = await TaskUtil.ParallelAsync(N(1), N(2), N(3), N(4), N(5), N(6), N(7), N(8));
        var serial = await TaskUtil.SerialAsync(N(1), N(2), N(3), N(4), N(5), N(6), N(7), N(8));

        Assert.Equal("(1, 2, 3, 4, 5, 6, 7, 8)", parallel.ToString());
        Assert.Equal("(1, 2, 3, 4, 5, 6, 7, 8)", serial.ToString());
    }
}
