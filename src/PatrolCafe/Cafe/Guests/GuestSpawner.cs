/*
 * Builds guests through injected factories in three ways: a standard guest for a table, a standard
 * guest for a table with a given order, or a named character guest. The character path runs in a
 * fixed order. It creates the character's view, wraps that view in a controller, and builds an
 * order for the listed machines and magic ingredients, flagged as a character order. It then
 * passes the table, order, controller and character to the character model factory.
 */
using System.Collections.Generic;
using PatrolCafe.Kitchen;
using PatrolCafe.Orders;

namespace PatrolCafe.Cafe.Guests
{
    public class GuestSpawner
    {
        private readonly GuestModelFactory _guestModelFactory;
        private readonly GuestModelFactoryWithTableOrder _guestModelFactoryWithTableOrder;
        private readonly GuestCharacterModelFactory _guestCharacterModelFactory;
        private readonly GuestCharacterControllerFactory _guestCharacterControllerFactory;
        private readonly GuestCharacterViewFactory _guestCharacterViewFactory;
        private readonly OrderForSpecificMachineFactory _orderCharacterFactory;

        public GuestSpawner(GuestModelFactory guestModelFactory,
            GuestModelFactoryWithTableOrder guestModelFactoryWithTableOrder,
            GuestCharacterModelFactory guestCharacterModelFactory,
            GuestCharacterControllerFactory guestCharacterControllerFactory,
            GuestCharacterViewFactory guestCharacterViewFactoryFromPrefabs,
            OrderForSpecificMachineFactory orderCharacterFactory)
        {
            _guestModelFactory = guestModelFactory;
            _guestModelFactoryWithTableOrder = guestModelFactoryWithTableOrder;
            _guestCharacterModelFactory = guestCharacterModelFactory;
            _guestCharacterControllerFactory = guestCharacterControllerFactory;
            _guestCharacterViewFactory = guestCharacterViewFactoryFromPrefabs;
            _orderCharacterFactory = orderCharacterFactory;
        }

        public IGuest SpawnGuestToTable(Tables.ITableModel table)
        {
            return _guestModelFactory.Create(table);
        }

        public IGuest SpawnGuest(Tables.ITableModel table, IOrder order)
        {
            return _guestModelFactoryWithTableOrder.Create(table, order);
        }

        /// <summary>
        /// The machine and magic ingredient lists go straight to the order factory; this method
        /// does not inspect them.
        /// </summary>
        public IGuest SpawnGuestCharacterToTable(Tables.ITableModel table, GuestCharacters character, List<MachineTypes> machines, List<IngredientAtKitchen> magicIngredients)
        {
            // The view has to exist first because the controller factory takes it as input.
            var view = _guestCharacterViewFactory.Create(character);
            var controller = _guestCharacterControllerFactory.Create(view);

            var orderCharacter = _orderCharacterFactory.Create(machines, magicIngredients);
            // The order is flagged before the model is built, so the model receives it already
            // marked as a character order.
            orderCharacter.IsCharacterOrder = true;

            return _guestCharacterModelFactory.Create(table, orderCharacter, controller, character);
        }
    }
}
