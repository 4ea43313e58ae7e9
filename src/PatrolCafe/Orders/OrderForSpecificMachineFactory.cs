/*
 * Declares a Zenject factory type creating an order from machines and magic ingredients.
 */
using System.Collections.Generic;
using Zenject;

namespace PatrolCafe.Orders
{
    using Kitchen;

    public class OrderForSpecificMachineFactory : Factory<List<MachineTypes>, List<IngredientAtKitchen>, IOrder>
    {

    }
}
