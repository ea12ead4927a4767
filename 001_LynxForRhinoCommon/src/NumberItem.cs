/*
 * Extends ItemBase with one settable integer alongside the inherited id and label.
 */
using Rhino;


internal class NumberItem : ItemBase
{        // Getters and Setters
    private int number;
    public int Number { get => number; set => number = value; }



}
