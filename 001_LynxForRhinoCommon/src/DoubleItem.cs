/*
 * Extends ItemBase with one settable double value alongside its id and label.
 */
using Rhino;


internal class DoubleItem : ItemBase
{
    // Getters and Setters
    private double value;
    public double Value { get => value; set => this.value = value; }


}
