/*
 * Enters the kitchen with a pancake order from a saved game past the story, then checks the
 * kitchen girls. It checks that there are seven girl models and views, one per machine, and where
 * each view stands. It also checks how a dress change made through the wardrobe reaches the models
 * and the skinned cloth meshes. KitchenDriver supplies the kitchen entry, the order and Play,
 * while TestGame supplies the boot, Find and Scene.
 */
using System.Linq;
using Host;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using PatrolCafe.Wardrobe;
using UnityEngine;
using Xunit;
using static Game.Tests.KitchenJobs.KitchenDriver;

using static Game.Tests.TestGame;

namespace Game.Tests.KitchenJobs
{
    public class KitchenGirlsTests
    {
        // Each machine's girl is made from her prefab; the active machine's girl stands at the table and follows
        // it to the centre; a new dress reaches the kitchen girls through the wardrobe (the IWardrobeModel binding).
        [Fact]
        public void TheActiveMachinesGirlStandsByItAndWearsTheWardrobesDress()
        {
            BootPastTheStory();
            EnterKitchenWith(Order(RecipeId.Pancake));
            var model = Scene.Resolve<IKitchenGirlsModel>();
            // One girl per machine, with Aloynka on the bakery.
            Assert.Equal(7, model.GirlsModels.Count);
            Assert.Equal(Girls.Aloynka, model.GirlsModels[MachineTypes.Machine2_Bakery].Girl);
            var root = Find<KitchenGirlsView>().Root;
            var girls = root.GetComponentsInChildren<KitchenGirlView>();
            Assert.Equal(7, girls.Length);
            Assert.All(girls, g => Assert.NotNull(g.GetComponent<SkinView>()));
            // A frame is needed before the views take their places.
            GameHost.RunFrames(1);
            // The table place is local to the root, so it is offset by the kitchen origin, and
            // exactly one girl must stand there.
            var atTable = KitchenSetup.Origin + root.Find("GirlPlaceAtTable").localPosition;
            var aloynka = girls.Single(g => g.Position == atTable);
            Assert.All(girls.Where(g => g != aloynka), g => Assert.Equal(root.Find("GirlPlaceReady").position, g.Position));

            // Playing the bakery moves the active girl to the centre place.
            Play<PatrolCafe.Machines.Bake.BakeryModel>();
            GameHost.RunFrames(1);
            Assert.Equal(root.Find("GirlPlaceCentered").position, aloynka.Position);

            var dress = aloynka.transform.Find("clothMeshRenderer").GetComponent<SkinnedMeshRenderer>();
            // The bones array is kept so that a dress swap can be detected by reference.
            var worn = dress.bones;
            var others = girls.Where(g => g != aloynka).Select(g => g.transform.Find("clothMeshRenderer").GetComponent<SkinnedMeshRenderer>().bones).ToList();
            var mashas = model.GirlsModels[MachineTypes.Machine1_Drinks].Dress;
            // The dress goes to every machine of Aloynka's, which means the bakery and the fruit
            // cutter, while Masha's drinks model keeps its dress.
            Scene.Resolve<WardrobeContainer>().UpdateDress(Girls.Aloynka, ClothesTypes.RusEthnic);
            GameHost.RunFrames(1);
            Assert.Equal(ClothesTypes.RusEthnic, model.GirlsModels[MachineTypes.Machine2_Bakery].Dress);
            Assert.Equal(ClothesTypes.RusEthnic, model.GirlsModels[MachineTypes.Machine3_FruitCutter].Dress);
            Assert.Equal(mashas, model.GirlsModels[MachineTypes.Machine1_Drinks].Dress);
            Assert.NotSame(worn, dress.bones);
            Assert.Single(girls.Where(g => g != aloynka).Select(g => g.transform.Find("clothMeshRenderer").GetComponent<SkinnedMeshRenderer>().bones)
                .Where((b, i) => !ReferenceEquals(b, others[i]))); // the fruit cutter's girl, Aloynka too
            AssertNoErrors();
        }
    }
}
