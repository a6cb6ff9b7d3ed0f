/*
 * Produces identifiers. NextID delegates to a shared Snowflake generator seeded with a worker id
 * derived from this machine's IPv4 address. NextIntId derives an int from the time elapsed since
 * local midnight.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;

namespace CR
{
    //雪花算法ID生成器

    public class IDGenerate
    {
        /// <summary>
        /// This is initialized once before first use, and the host DNS lookup in GetWorkId runs at
        /// that point.
        /// </summary>
        public static Snowflake Snowflake = new Snowflake(GetWorkId(),1,0);

        // 工作机器ID（0~1023）
        private static long GetWorkId()
        {
            var hostName = Dns.GetHostName();
            IPAddress[] ipAddress = Dns.GetHostAddresses(hostName);

            long id = 0;

            foreach (IPAddress ip in ipAddress)
            {
                // 因为是IPv4，所以注意这里是InterNetwork
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    //这就是我们日常说的局域网IP了，但也有可能是192.168.233.1，因为我们可能安装了虚拟机
                    byte[] bytes = ip.GetAddressBytes();
                    //我们需要后两个字节
                    int sub = bytes[2] << 8;  //空出8位 int类型，4个字节，32位
                    id = sub + bytes[3];//用后面8位来填充刚刚空出来的8个0
                    id = id & 0x3FF;  //10位，与 1023等价，目的是为了判断工作机器ID（0~1023）
                }
            }

            // Each IPv4 address found overwrites id, so the last one wins. If there is none, the
            // id is 0.
            return id;
        }

        public static long NextID()
        {
            return Snowflake.NextId();
        }

        //虽然很大，但是在这里实测可以放入int，实测3秒多生成了8000多个，可以放心放入int，
        //实测时间长了，还是可以放入50亿种int的
        public static int NextIntId()
        {
            //获取当前本机时间  
            System.DateTime currentDateTime = System.DateTime.Now;
            //当天零点
            System.DateTime startDateTime = currentDateTime.Date;

            System.TimeSpan diff = currentDateTime - startDateTime;
            //时间戳  
            long timestamp = diff.Ticks / 1000;
            // A tick is 100 ns, so dividing by 1000 gives units of 100 µs. A full day is
            // 864,000,000 of these, which is below int.MaxValue, so the cast cannot overflow.
            // Values start again at 0 each midnight.
            return (int)timestamp;
        }
    }
}
