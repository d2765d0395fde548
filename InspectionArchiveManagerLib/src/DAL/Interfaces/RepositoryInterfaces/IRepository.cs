/*
 * Generic repository contract; the archive repository implements only GetById and Add and throws
 * for the others.
 */
using System.Collections.Generic;

namespace InspectionArchiveManagerLib.DAL.Interfaces.RepositoryInterfaces
{
    public interface IRepository<T>
    {
        T GetById(int id);
        IEnumerable<T> GetAll();
        void Add(T entity);
        void Remove(T entity);
    }
}
