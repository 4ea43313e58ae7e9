/*
 * Converts between the Characters and Girls enums as extension methods. The four members with the
 * same name in both enums (Aloynka, Masha, Varya, Snejka) are paired in both directions.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Chars;

namespace Assets.Scripts.Ui
{
    public static class EnumsConverterHelpers
    {
        public static Girls GetGirlFromCharacters(this Characters character)
        {
            switch (character)
            {
                case Characters.Aloynka:
                    return Girls.Aloynka;
                case Characters.Masha:
                    return Girls.Masha;
                case Characters.Varya:
                    return Girls.Varya;
                case Characters.Snejka:
                    return Girls.Snejka;
                // Any other Characters value, including None, maps to Girls.None, so the
                // conversion returns a value instead of throwing.
                default:
                    return Girls.None;
            }
        }

        public static Characters GetCharactersFromGirls(this Girls girl)
        {
            switch (girl)
            {
                case Girls.Aloynka:
                    return Characters.Aloynka;
                case Girls.Masha:
                    return Characters.Masha;
                case Girls.Varya:
                    return Characters.Varya;
                case Girls.Snejka:
                    return Characters.Snejka;
                // The reverse mapping uses the same fallback: unmatched girls become
                // Characters.None. A round trip therefore keeps only the four paired members.
                default:
                    return Characters.None;
            }
        }
    }
}
