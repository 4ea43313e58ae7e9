/*
 * Turns a single ingredient into an order for the machine test scene by wrapping it in a recipe
 * and a kitchen recipe and passing that to the order factory.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config;
using PatrolCafe.Orders;
using Recipe = PatrolCafe.Config.Recipe;

namespace PatrolCafe.TestMachines
{
    public class TestMachinesOrderProvider
    {
        private readonly ConfigIngredients _configIngredients;
        private readonly TestMachinesOrderFactory _orderFactory;

        
        public TestMachinesOrderProvider(ConfigIngredients configIngredients, TestMachinesOrderFactory orderFactory)
        {
            _configIngredients = configIngredients;
            _orderFactory = orderFactory;
        }

        public IOrder GetOrder(IngredientId ingredientId)
        {
            // An id absent from the config gives null here and the Icon read below throws.
            var ingredientConfig = _configIngredients.Ingredients.FirstOrDefault(i => i.Id == ingredientId);
            
            // The recipe takes the ingredient's icon and has no recipe id; its ingredient list
            // holds only None.
            var ingredient = new Config.Recipe(RecipeId.None)
                             {
                                 Icon = ingredientConfig.Icon,
                                 IngredientsOfRecipe = new List<IngredientId>()
                                                       {
                                                           IngredientId.None,
                                                       }
                             };
            // The actual ingredient reaches the kitchen through this IngredientAtKitchen entry.
            var recipe = new KitchenRecipe(ingredient, 
                                           new List<IngredientAtKitchen>()
                                           {
                                               new IngredientAtKitchen(ingredientConfig, 1),
                                           });
            var order = _orderFactory.Create(new List<IKitchenRecipe>() { recipe }, 10);
            return order;
        }
    }
}
