/*
 * Debug helpers that change the player's Money directly; zeroing works by subtracting the whole
 * current balance.
 */
using PatrolCafe.PlayerProgress;
using UnityEngine;
using UnityEngine.UI;
using DRARITEC.MVC;

namespace PatrolCafe.Ui.DebugWindow
{
	public class DebugMoney
	{
		private readonly Money _money;

		public DebugMoney(Money money)
		{
			_money = money;
		}

		public void AddMoney(int count)
		{
			_money.Add(count);
		}

		public void SetMoneyToZero()
		{
			_money.Substract(_money.Count);
		}
	}
}
