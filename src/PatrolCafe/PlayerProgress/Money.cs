/*
 * Saved money balance plus a list of reached amounts. Add and Substract accept only positive
 * amounts, Substract refuses to go below zero and reports the outcome through its return value,
 * and each successful change raises IsChanged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class Money : BaseProgressPart, IMoney
    {
        private const int DefaultCount = 50;
        [SerializeField] private int _moneyCount;
        [SerializeField] private List<int> _moneyReachedPoints;

        private List<int> MoneyReachedPoints
        {
            get
            {
                if (_moneyReachedPoints == null)
                {
                    _moneyReachedPoints = new List<int>();
                }

                return _moneyReachedPoints;
            }
        }

        public Money()
        {
            // A fresh instance starts with DefaultCount and is already flagged as changed, so it
            // is written the next time changed parts are saved.
            Add(DefaultCount);
        }

        public int Count => _moneyCount;

        public void Add(int addCount)
        {
            if (addCount > 0)
            {
                _moneyCount += addCount;
                IsChanged = true;
                return;
            }

            Debug.LogError("попытка добавить к деньгам игрока отрицательное или нулевое значение " + addCount);
        }

        public bool Substract(int substractCount)
        {
            if (substractCount <= 0)
            {
                Debug.LogError("попытка вычесть из денег игрока, отрицательное или нулевое число " + substractCount);
                return false;
            }

            var newMoneyCount = _moneyCount - substractCount;

            // With 50 money, subtracting 60 gives -10, so nothing changes and false is returned;
            // subtracting 50 leaves 0 and returns true.
            if (newMoneyCount >= 0)
            {
                _moneyCount = newMoneyCount;
                IsChanged = true;
                return true;
            }

            return false;
        }

        public void AddReachedPoint(int amount)
        {
            // Duplicates are not filtered, and the part is marked changed on every call.
            MoneyReachedPoints.Add(amount);
            IsChanged = true;
        }

        public bool HasReachedPoint(int amount)
        {
            return MoneyReachedPoints.Contains(amount);
        }
    }
}
