using System;
using System.Threading;

namespace CR
{
    /// <summary>
    /// 63-bit ids: time in 10 ms steps since 2025-01-01 UTC (36 bits), datacenter (5 bits), worker (10 bits)
    /// and a sequence (12 bits) that starts at the given value each step. When the sequence runs out within
    /// one step, the next id waits for the next step.
    /// </summary>
    public class Snowflake
    {
        private const long MaxSequence = 4095;
        private static readonly long Epoch = new DateTime(2025, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

        private readonly long workerId;
        private readonly long datacenterId;
        private readonly long firstSequence;
        private readonly object gate = new object();
        private long sequence;
        private long lastStep = -1;

        public Snowflake(long workerId, long datacenterId, long sequence)
        {
            this.workerId = workerId;
            this.datacenterId = datacenterId;
            firstSequence = this.sequence = sequence;
        }

        public long NextId()
        {
            lock (gate)
            {
                // A clock set back stays on the last step, so ids keep increasing.
                var step = Math.Max(CurrentStep(), lastStep);
                if (step > lastStep)
                {
                    sequence = firstSequence;
                }
                else if (++sequence > MaxSequence)
                {
                    while ((step = CurrentStep()) <= lastStep)
                    {
                        Thread.Sleep(1);
                    }
                    sequence = firstSequence;
                }
                lastStep = step;
                return (step << 27) | (datacenterId << 22) | (workerId << 12) | sequence;
            }
        }

        private static long CurrentStep()
        {
            return (DateTime.UtcNow.Ticks - Epoch) / (TimeSpan.TicksPerMillisecond * 10);
        }
    }
}
