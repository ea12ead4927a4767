/*
 * Abstract base giving each item a settable Guid id and text label; the label starts null.
 */
using System;
using Rhino;


internal abstract class ItemBase
{        // Getters and Setters
    private Guid id;
    private string label;

    public Guid Id { get => id; set => id = value; }
    public string Label { get => label; set => label = value; }


}
