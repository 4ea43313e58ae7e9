/*
 * Returns a list of FruitModel from a single Bind call.
 */
using PatrolCafe.Machines.FruitCutter;
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Machines.FruitCutter
{
    public interface IFruitBinder
    {
        List<FruitModel> Bind();
    }
}
