/*
 * Exposes one proposer design item for the wizard list. It wraps the item itself with its id,
 * name, picture, creation time and parametric flag. It also carries five integer sort priorities,
 * for ordering by design set, parametric, direction, cross-section and connectors.
 */
using System;
using PrideZa.ConDesignProposer.Common;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface IConnectionDesignItemViewModel
    {
        IConDesignItem ConnectionDesignItem { get; }

        Guid Id { get; }

        string Name { get; }

        bool IsParametric { get; }

        byte[] Picture { get; }

        DateTime Created { get; }

        int SortPriorityByDesignSet { get; }

        int SortPriorityByParametric { get; }

        int SortPriorityByDirection { get; }

        int SortPriorityByCrossSection { get; }

        int SortPriorityByConnectors { get; }
    }
}
