using PatrolCafe.Ui;
using UnityEngine;
using Xunit;

namespace Game.Tests.Framework
{
    // DRARITEC's MVC base classes and property checkers, driving a real window of the game.
    public class MvcTests
    {
        [Fact]
        public void WindowControllerDrivesStatesAndPropertyCheckers()
        {
            EngineLoop.Reset();
            var view = new GameObject("TutorialFader").AddComponent<TutorialFaderWindowView>();
            var model = new TutorialFaderWindowModel(null);
            var controller = new TutorialFaderWindowController(model, view);
            var focus = view.transform.Find("focus");

            controller.Update();
            controller.LateUpdate();
            Assert.Equal(WindowStates.Opened, model.State);

            model.FocusScale.Value = 2f;
            model.ShowFinger = true;
            controller.Update();
            controller.LateUpdate();
            Assert.Equal(new Vector3(2, 2, 2), focus.localScale);
            Assert.False(model.FocusScale.IsChanged);

            // A checker fires only on a change: a view edit is not overwritten by an unchanged property.
            focus.localScale = Vector3.one;
            controller.Update();
            controller.LateUpdate();
            Assert.Equal(Vector3.one, focus.localScale);

            model.Close();
            controller.Update();
            controller.LateUpdate();
            Assert.True(controller.IsClosed);
            EngineLoop.RunFrame();
            Assert.True(view == null);
        }
    }
}
