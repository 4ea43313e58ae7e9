/*
 * Accumulates money spent during the session without touching Money; Reset zeroes the total and
 * Merge subtracts it from Money in one call.
 */
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class TempMoney : BaseTempProgress
    {
        private readonly Money _money;

        public TempMoney(Money money)
        {
            _money = money;
        }

        public int SubstractCount { get; private set; }


        public void Substract(int substractCount)
        {
            if (substractCount <= 0)
            {
                Debug.LogError("попытка вычесть из денег игрока, отрицательное или нулевое число " + substractCount);
                return;
            }

            // Spending 20 then 15 leaves SubstractCount at 35.
            SubstractCount += substractCount;
        }

        public override void Reset()
        {
            SubstractCount = 0;
        }

        protected override void Merge()
        {
            _money.Substract(SubstractCount);
        }
    }
}
