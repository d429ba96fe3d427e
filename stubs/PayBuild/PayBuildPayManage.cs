// Stand-in for the PayBuild billing SDK: prints the pay point and answers unpaid ("Fail"); only a
// test's own call to SetAnswerForTest gives another answer.
using System;

namespace PayBuild
{
    /// <summary>The phone's billing: pays the pay points of the shop and gift bags.</summary>
    public class PayBuildPayManage
    {
        /// <summary>The pay points the code names.</summary>
        public enum PointIndex
        {
            Strenth,
        }

        public static readonly PayBuildPayManage Instance = new PayBuildPayManage();

        private string answer = "Fail";

        /// <summary>Asks the player to pay the pay point; callback gets "Success" when paid.</summary>
        public void Pay(int point, Action<string> callback)
        {
            Console.WriteLine("Billing: pay point " + point);
            callback(answer);
        }

        /// <summary>Leaves the billing service as the game quits.</summary>
        public void Exit()
        {
        }

        /// <summary>For tests only: the answer that Pay gives from now on.</summary>
        public void SetAnswerForTest(string result)
        {
            answer = result;
        }
    }
}
