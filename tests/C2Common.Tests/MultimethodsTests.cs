/*
 * Tests dispatch by runtime type in CMethodsContainer. Each CMethodPtr is registered for one type,
 * and Invoke calls the method for the most specific registered type the argument belongs to,
 * reporting whether anything ran. The shape classes give a base, a derived and a twice-derived
 * class, plus an unrelated IShape. Every handler records its call in m_calls so tests can check
 * which handler ran and in what order.
 */
using System.Collections.Generic;
using C2Common.Multimethods;
using Xunit;

namespace C2Common.Tests
{
    public class MultimethodsTests
    {
        interface IShape { }
        class Shape : IShape { }
        class Circle : Shape { }
        class SmallCircle : Circle { }
        class Square : IShape { }

        readonly List<string> m_calls = new List<string>();

        /// <summary>
        /// Registers Shape and Circle handlers in either order, so a test can show the order does
        /// not change which handler is chosen.
        /// </summary>
        CMethodsContainer<IShape> CreateContainer(bool bDerivedFirst)
        {
            var methods = new CMethodsContainer<IShape>();
            var ptrShape = new CMethodPtr<Shape, IShape>(x => m_calls.Add("shape"));
            var ptrCircle = new CMethodPtr<Circle, IShape>(x => m_calls.Add("circle"));
            if (bDerivedFirst)
            {
                methods.Add(ptrCircle);
                methods.Add(ptrShape);
            }
            else
            {
                methods.Add(ptrShape);
                methods.Add(ptrCircle);
            }
            return methods;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Invoke_PicksMostSpecificRegisteredType_WhateverTheRegistrationOrder(bool bDerivedFirst)
        {
            var methods = CreateContainer(bDerivedFirst);

            Assert.True(methods.Invoke(new Circle()));
            Assert.True(methods.Invoke(new Shape()));
            // SmallCircle has no handler of its own and goes to Circle, its nearest registered
            // base, not to Shape.
            Assert.True(methods.Invoke(new SmallCircle()));

            Assert.Equal(new[] { "circle", "shape", "circle" }, m_calls);
        }

        [Fact]
        public void Invoke_ReturnsFalseAndCallsNothing_WhenNoRegisteredTypeMatches()
        {
            var methods = CreateContainer(false);

            Assert.False(methods.Invoke(new Square()));
            // A null argument has no runtime type, so nothing matches and Invoke returns false
            // without throwing.
            Assert.False(methods.Invoke(null));
            // An empty container matches nothing, even for a type that has a handler elsewhere.
            Assert.False(new CMethodsContainer<IShape>().Invoke(new Circle()));
            Assert.Empty(m_calls);
        }

        [Fact]
        public void Add_ForAnAlreadyRegisteredType_ReplacesTheEarlierMethod()
        {
            var methods = CreateContainer(false);
            // Registering Circle a second time replaces its handler instead of adding another, so
            // only circle2 runs.
            methods.Add(new CMethodPtr<Circle, IShape>(x => m_calls.Add("circle2")));

            methods.Invoke(new Circle());

            Assert.Equal(new[] { "circle2" }, m_calls);
        }

        [Fact]
        public void Invoke_PassesTheArgumentItself()
        {
            Circle received = null;
            var methods = new CMethodsContainer<IShape>();
            // The handler receives the argument typed as Circle. Same then checks it is the very
            // instance passed in.
            methods.Add(new CMethodPtr<Circle, IShape>(x => received = x));
            var circle = new SmallCircle();

            methods.Invoke(circle);

            Assert.Same(circle, received);
        }
    }
}
