/*
 * Abstract cafe view base that adds nothing to BaseEnvironmentView.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Environment;
using UnityEngine;
namespace PatrolCafe.Cafe
{
	public abstract class BaseCafeView : BaseEnvironmentView
	{
		
	}
}
