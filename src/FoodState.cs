namespace Zalmera
{
    //! Values of FoodElement.currentState.
    public static class FoodState
    {
        //! all eaten: a dispenser gives a new one
        public const int Raw = 0;
    }
}
