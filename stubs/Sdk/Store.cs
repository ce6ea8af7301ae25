// Stand-in for the in-app purchase plugin: only the product info type that the game names.
public class SolnoLioProductInfo { }
