/*
 * Owns all saveable progress parts and the staged temporary progresses. Update writes each part
 * whose IsChanged flag is set. MergeTempProgress pushes staged changes into the parts, which mark
 * themselves changed so the next Update saves them, while ResetTempProgress discards staged
 * changes; calling it before MergeTempProgress loses whatever was staged.
 */
using System.Collections.Generic;
using DRARITEC.MVC;

namespace PatrolCafe.PlayerProgress
{
    public class Progress : IModel
    {
        private readonly List<IProgressPart> _progressParts;
        private readonly List<ITempProgress> _tempProgresses;

        public Progress(List<IProgressPart> progressParts, List<ITempProgress> tempProgresses)
        {
            _progressParts = progressParts;
            _tempProgresses = tempProgresses;
        }

        public void Update()
        {
            foreach (var progressPart in _progressParts)
            {
                if (progressPart.IsChanged)
                {
                    // Save clears the flag, so an unchanged part is not written again on later
                    // Update calls.
                    ProgressWriter.Save(progressPart);
                }
            }
        }

        public void LateUpdate() { }

        public void MergeTempProgress()
        {
            foreach (var tempProgress in _tempProgresses)
            {
                tempProgress.MergeToPermanent();
            }
        }

        public void ResetTempProgress()
        {
            foreach (var tempProgress in _tempProgresses)
            {
                tempProgress.Reset();
            }
        }
    }
}
