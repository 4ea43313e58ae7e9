/*
 * Session view of the balance: earnings go straight to Money, while spending is staged in
 * TempMoney and only applied when the temporary progress is merged.
 */
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class MoneyWithTemp : IMoney
    {
        private readonly Money _money;
        private readonly TempMoney _tempMoney;

        public MoneyWithTemp(Money money, TempMoney tempMoney)
        {
            _money = money;
            _tempMoney = tempMoney;
        }

        /// <summary>
        /// Available balance: with 100 saved and 30 staged, Count is 70.
        /// </summary>
        public int Count => _money.Count - _tempMoney.SubstractCount;

        public void Add(int addCount)
        {
            _money.Add(addCount);
        }

        public bool Substract(int substractCount)
        {
            if (substractCount <= 0)
            {
                Debug.LogError("попытка вычесть из денег игрока, отрицательное или нулевое число " + substractCount);
                return false;
            }

            // Checked against the available balance, so staged spending counts: with Count at 70,
            // Substract(80) returns false and nothing is staged.
            if (Count < substractCount)
            {
                return false;
            }

            _tempMoney.Substract(substractCount);
            return true;
        }

        public void AddReachedPoint(int amount)
        {
            _money.AddReachedPoint(amount);
        }

        public bool HasReachedPoint(int amount)
        {
            return _money.HasReachedPoint(amount);
        }
    }
}
