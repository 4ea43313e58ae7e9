/*
 * Extends ITableView with the array of guest characters the view exposes.
 */
using PatrolCafe.Cafe.Tables;

public interface ITableCharacterView : ITableView
{
    GuestCharacters[] Characters { get; }
}
